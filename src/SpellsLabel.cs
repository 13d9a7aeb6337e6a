/*
 * Shows the number of correctly cast spells in a Text, and resets it to zero whenever a game
 * starts or is reset.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class SpellsLabel : MonoBehaviour
{
	private Text spellLabel;
	private InvokerService service = InvokerService.Instance;

	// Use this for initialization
	void Start()
	{	this.spellLabel = this.GetComponent<Text>();
		this.service.GameStarted += this.HandleGameStart;
		this.service.GameResetted += this.HandleGameStart;
		this.service.RightSpellCasted += this.HandleRightSpellCast;
	}

	private void HandleGameStart()
	{
		this.spellLabel.text = "Spells: 0";
	}

	private void HandleRightSpellCast(int count)
	{
		this.spellLabel.text = "Spells: " + count;
	}

	/// <summary>
	/// The service singleton outlives this label, so handlers are removed to stop updates to a
	/// destroyed Text.
	/// </summary>
	void OnDestroy()
	{
		this.service.GameStarted -= this.HandleGameStart;
		this.service.GameResetted -= this.HandleGameStart;
		this.service.RightSpellCasted -= this.HandleRightSpellCast;
	}
}
