/*
 * Lets the player pick one of three skill levels for a partner and two rivals, and stores the
 * choices in PlayerPrefs. Start lays out every screen rectangle once and loads the stored indices.
 * OnGUI redraws the labels and selection grids on each GUI event and writes each grid's result
 * back into its field. Either button saves all three indices through SaveSkills before loading
 * another scene, so choices are stored only when leaving the screen.
 */
using UnityEngine;
using EvbetroStudios.GuiTools;

public class DifficultySelectionGui : MonoBehaviour {
	public GUISkin mySkin;
	public string[] skillLevels = { "Novato", "Avanzado", "Maestro" };
	/// <summary>
	/// The key strings are public and static, so the same PlayerPrefs entries can be reached
	/// without an instance.
	/// </summary>
	public static readonly string partnerSkillKey = "PartnerSkill";
	public static readonly string leftRivalSkillKey = "LeftRivalSkill";
	public static readonly string rightRivalSkillKey = "RightRivalSkill";
	
	private Rect partnerNameArea, partnerSkillArea, leftRivalNameArea, leftRivalSkillArea, rightRivalNameArea, rightRivalSkillArea, playButtonArea, backButtonArea;
	private float offset;
	private int fontSize;
	private int partnerSkill, leftRivalSkill ,rightRivalSkill;

	// Use this for initialization
	void Start () {
		// Spacing and font size are scaled once here rather than recomputed every OnGUI call.
		offset = GuiHelper.GetScaledHeight(20);
		fontSize = (int)GuiHelper.GetScaledHeight(30);

		// Each 400x100 block is split into a 50-high name row on top and a 50-high skill row at
		// its bottom.
		Rect partnerNameSkillArea = GuiHelper.GetAlignedArea(400, 100, ScreenAlignment.Top, 0, offset);
		partnerNameArea = GuiHelper.GetAlignedArea(400, 50, ScreenAlignment.Top, partnerNameSkillArea);
		partnerSkillArea = GuiHelper.GetAlignedArea(400, 50, ScreenAlignment.Bottom, partnerNameSkillArea);

		Rect leftRivalNameSkillArea = GuiHelper.GetAlignedArea(400, 100, ScreenAlignment.Left, offset, 0);
		leftRivalNameArea = GuiHelper.GetAlignedArea(400, 50, ScreenAlignment.Top, leftRivalNameSkillArea);
		leftRivalSkillArea = GuiHelper.GetAlignedArea(400, 50, ScreenAlignment.Bottom, leftRivalNameSkillArea);

		// Mirrors the left block using a negated offset.
		Rect rightRivalNameSkillArea = GuiHelper.GetAlignedArea(400, 100, ScreenAlignment.Right, -offset, 0);
		rightRivalNameArea = GuiHelper.GetAlignedArea(400, 50, ScreenAlignment.Top, rightRivalNameSkillArea);
		rightRivalSkillArea = GuiHelper.GetAlignedArea(400, 50, ScreenAlignment.Bottom, rightRivalNameSkillArea);

		playButtonArea = GuiHelper.GetAlignedArea(200, 100, ScreenAlignment.Bottom, 0, -offset);

		backButtonArea = GuiHelper.GetAlignedArea(100, 50, ScreenAlignment.BottomRight, offset, offset);

		// With no saved value the default 1 selects the middle entry of skillLevels.
		partnerSkill = PlayerPrefs.GetInt(partnerSkillKey, 1);
		leftRivalSkill = PlayerPrefs.GetInt(leftRivalSkillKey, 1);
		rightRivalSkill = PlayerPrefs.GetInt(rightRivalSkillKey, 1);
	}
	
	void OnGUI() {
		GUI.skin = mySkin;
		GUI.skin.label.fontSize = fontSize;

		GUI.Label(partnerNameArea, "Compañero");
		// SelectionGrid returns the clicked index or the one passed in, so the field keeps the
		// choice between frames; 3 columns lay the three levels out in one row.
		partnerSkill = GUI.SelectionGrid(partnerSkillArea, partnerSkill, skillLevels, 3);

		GUI.Label(leftRivalNameArea, "Rival");
		leftRivalSkill = GUI.SelectionGrid(leftRivalSkillArea, leftRivalSkill, skillLevels, 3);

		GUI.Label(rightRivalNameArea, "Rival");
		rightRivalSkill = GUI.SelectionGrid(rightRivalSkillArea, rightRivalSkill, skillLevels, 3);

		if(GUI.Button(playButtonArea, "Jugar"))
		{
			// Saving must come before LoadLevel, because nothing else in this class persists the
			// choices.
			SaveSkills();
			Application.LoadLevel("SinglePlayerGame");
		}

		if (GUI.Button(backButtonArea, "Atrás"))
		{
			SaveSkills();
			Application.LoadLevel("Main");
		}
	}

	void SaveSkills()
	{
		PlayerPrefs.SetInt(partnerSkillKey, partnerSkill);
		PlayerPrefs.SetInt(leftRivalSkillKey, leftRivalSkill);
		PlayerPrefs.SetInt(rightRivalSkillKey, rightRivalSkill);
	}
}
