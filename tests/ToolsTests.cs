/*
 * These tests drive each tool script through a press, a drag onto its target, a hold and a
 * release, then check which objects ended active, how far sprite alpha and progress bars moved,
 * and where the next tool was placed. Each test builds its objects with Rig, which gives every
 * public GameObject field its own object with the counted children. It then uses At and Hold to
 * move tool, target and parts so the drag lands where the script looks. Helpers such as Tissue,
 * CottonPicker, Cap and WoundCleaner build setups that several tests reuse.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The tools, pressed, dragged onto their targets and released with the stand-in engine's mouse.
/// </summary>
public class ToolsTests : World {

	/// <summary>
	/// Passes when the tool script has removed itself from its object and the next object sits at
	/// x, compared to three decimal places; y is not checked.
	/// </summary>
	static void Finished<T> (T tool, GameObject next, float x) where T : MonoBehaviour {
		Assert.Null (tool.GetComponent<T> ());
		Assert.Equal (x, next.transform.position.x, 3);
	}

	/// <summary>
	/// Reads the progress bar's fill as the y scale of its first child, so the bar object needs at
	/// least one child, as Rig with a count of 1 gives it.
	/// </summary>
	static float Bar (GameObject pbar) => pbar.transform.GetChild (0).localScale.y;

	static GameObject Child (GameObject parent, int index) => parent.transform.GetChild (index).gameObject;

	/// <summary>
	/// Rig with 1 gives each field one child, so Pbar has the child that Bar reads. The tissue at y
	/// -3.2 and the dirt at y 1 are apart, so a drag must travel, and the early-release test checks
	/// the tissue comes back to (0, -3.2).
	/// </summary>
	static DragTissue Tissue () {
		DragTissue tissue = Rig<DragTissue> (1);
		At (tissue.gameObject, 0, -3.2f);
		At (tissue.Dirt, 0, 1);
		// Zeroes the bar's fill so that any later value is progress made by the rubbing.
		Child (tissue.Pbar, 0).transform.localScale = new Vector3 (1, 0, 1);
		return tissue;
	}

	[Fact]
	public void TissueWipesTheDirtThenBringsThePicker () {
		DragTissue tissue = Tissue ();
		// Three and a half seconds on the dirt is long enough to fade it fully.
		Rub (tissue, tissue.Dirt, 3.5f);
		Assert.True (Alpha (tissue.Dirt) <= 0);
		Assert.False (tissue.Pbar.activeSelf);
		Assert.Equal (0, Bar (tissue.Pbar));
		Finished (tissue, tissue.Picker, 0);
	}

	[Fact]
	public void ReleasedEarlyTheTissueAndTheTowelGoBackAndKeepTheirProgress () {
		DragTissue tissue = Tissue ();
		// Half a second leaves the dirt between 0.5 and 0.9 alpha, and the bar mirrors it: alpha
		// 0.7 must come with a fill of 0.3.
		Rub (tissue, tissue.Dirt, 0.5f);
		float dirt = Alpha (tissue.Dirt);
		Assert.InRange (dirt, 0.5f, 0.9f);
		Assert.Equal (1 - dirt, Bar (tissue.Pbar), 3);
		Assert.Equal (new Vector3 (0, -3.2f), tissue.transform.position);
		// A second short rub must continue from the kept alpha, lowering it by more than 0.1
		// rather than starting over.
		Rub (tissue, tissue.Dirt, 0.5f);
		Assert.True (Alpha (tissue.Dirt) < dirt - 0.1f);

		DragTowel towel = Towel ();
		Rub (towel, towel.ShowerEffect, 0.5f);
		float water = Alpha (towel.ShowerEffect);
		Assert.InRange (water, 0.5f, 0.9f);
		// The towel returns to the spot set by Towel, not to the shower water it was dragged onto.
		Assert.Equal (new Vector3 (0, -4.28f), towel.transform.position);
		Rub (towel, towel.ShowerEffect, 0.5f);
		Assert.True (Alpha (towel.ShowerEffect) < water - 0.1f);
	}

	[Fact]
	public void NoProgressOffTheTarget () {
		DragTissue tissue = Tissue ();
		// Box stays at Rig's default place, away from the dirt, so neither the dirt alpha nor the
		// bar may change.
		Rub (tissue, tissue.Box, 1);
		Assert.Equal (1, Alpha (tissue.Dirt));
		Assert.Equal (0, Bar (tissue.Pbar));

		DragSoap soap = Rig<DragSoap> (1);
		SetAlpha (Child (soap.SoapEffect, 0), 0);
		// The soap is dropped on the shower instead of its own patches, so patch 0 must stay
		// clear.
		Rub (soap, soap.Shower, 1);
		Assert.Equal (0, Alpha (Child (soap.SoapEffect, 0)));
	}

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void ToolAndSparkleSoundsFollowMute (bool mute) {
		// Mute is set before the tool is built. The audio source and star particle are switched
		// off first, so the asserts below see what the script turned back on.
		Game.isMute = mute;
		DragTissue tissue = Tissue ();
		tissue.GetComponent<AudioSource> ().enabled = false;
		tissue.StarParticle.SetActive (false);
		Engine.Press (tissue.gameObject);
		Engine.Drag (tissue.Dirt.transform.position, 1);
		Assert.Equal (!mute, tissue.GetComponent<AudioSource> ().isPlaying);
		Engine.RunFor (3.5f);
		Assert.True (tissue.StarParticle.activeSelf);
		Assert.Equal (!mute, tissue.StarParticle.GetComponent<AudioSource> ().enabled);
	}

	/// <summary>
	/// Places the picker, cotton, bottle and cotton effect at separate spots, clears the effect's
	/// alpha and hides both loaded picker variants. Returns with the picker already pressed, so
	/// callers begin by dragging.
	/// </summary>
	static DragPicker CottonPicker () {
		DragPicker picker = Rig<DragPicker> ();
		At (picker.gameObject, 1.5f, -4.11f);
		At (picker.Cotton, 1.5f, -2);
		At (picker.Bottle, -2, 0);
		At (picker.CottonEffect, -2, -3);
		SetAlpha (picker.CottonEffect, 0);
		picker.PickerWithCotton.SetActive (false);
		picker.PickerWithMedic.SetActive (false);
		Engine.Press (picker.gameObject);
		return picker;
	}

	[Fact]
	public void CottonPickerPicksDipsAndRubsThenBringsTheInjection () {
		// Cotton first, then the bottle, then a release; after 4.5 seconds the medic variant
		// replaces the cotton one and the picker rests at x 0 rather than its starting x of 1.5.
		DragPicker picker = CottonPicker ();
		Engine.Drag (picker.Cotton.transform.position, 1);
		Engine.Drag (picker.Bottle.transform.position, 1);
		Engine.Release ();
		Engine.RunFor (4.5f);
		Assert.True (picker.PickerWithMedic.activeSelf);
		Assert.False (picker.PickerWithCotton.activeSelf);
		Assert.Equal (new Vector3 (0, -4.11f), picker.transform.position);

		// Only after the dip does rubbing on the cotton effect raise its alpha to full.
		Rub (picker, picker.CottonEffect, 2);
		Assert.True (Alpha (picker.CottonEffect) >= 1);
		Finished (picker, picker.Injection, -0.5f);
	}

	[Fact]
	public void CottonPickerDipsOnlyWithTheCottonAndRubsOnlyAfterTheDip () {
		DragPicker picker = CottonPicker ();
		// Crossing the effect before the cotton and then reaching the bottle must neither rub nor
		// dip. Without a release, the picker stays where the drag left it.
		Engine.Drag (picker.CottonEffect.transform.position, 1);
		Engine.Drag (picker.Bottle.transform.position, 1);
		Engine.RunFor (1);
		Assert.Equal (0, Alpha (picker.CottonEffect));
		Assert.False (picker.PickerWithMedic.activeSelf);
		Assert.Equal (picker.Bottle.transform.position, picker.transform.position);
	}

	[Fact]
	public void ShirtDroppedOnTheCharacterBringsTheCap () {
		DragShirt shirt = Rig<DragShirt> ();
		shirt.ShirtAfterPick.SetActive (false);
		// A zero-second hold is enough: the shirt acts on the drop itself.
		Rub (shirt, shirt.Pointer, 0);
		Assert.False (shirt.gameObject.activeSelf || shirt.Pointer.activeSelf);
		Assert.True (shirt.ShirtAfterPick.activeSelf);
		Finished (shirt, shirt.Cap, 0);
	}

	/// <summary>
	/// ChracterId is set before Rig, so the script sees the chosen character. The capped variants
	/// and the picker are hidden so the asserts see which ones the drop turns on.
	/// </summary>
	static DragCap Cap (int character) {
		Game.ChracterId = character;
		DragCap cap = Rig<DragCap> ();
		cap.CapAfterPick1.SetActive (false);
		cap.CapAfterPick2.SetActive (false);
		cap.Picker.SetActive (false);
		Rub (cap, cap.Pointer, 0);
		Assert.False (cap.gameObject.activeSelf);
		Assert.True (cap.Picker.activeSelf);
		return cap;
	}

	[Fact]
	public void CapOnTheHeadShowsTheCappedCharacterThenThePicker () {
		DragCap cap = Cap (1);
		Assert.True (cap.CapAfterPick1.activeSelf);
		Assert.False (cap.Chracter1.activeSelf);
		Finished (cap, cap.Picker, 1.36f);
	}

	[Fact]
	public void CapShowsTheSecondCharacterCappedAndRemovesItsScript () {
		// For character 2 the second capped variant shows, Chracter2 is hidden and Chracter1 is
		// left active.
		DragCap cap = Cap (2);
		Assert.True (cap.CapAfterPick2.activeSelf && cap.Chracter1.activeSelf);
		Assert.False (cap.CapAfterPick1.activeSelf || cap.Chracter2.activeSelf);
		Assert.Null (cap.GetComponent<DragCap> ());
	}

	[Fact]
	public void InjectionOnTheArmEmptiesAndFadesTheMarkThenBalloonsAndNext () {
		DragInjection injection = Rig<DragInjection> ();
		// Sits where the cotton picker's finish puts the injection; Hold makes the collider travel
		// with it.
		At (injection.gameObject, -0.5f, -4.14f);
		Hold (injection, injection.InjectionCollider);
		injection.Baloons.SetActive (false);
		// Five seconds on the arm must empty the filler's y scale, bring the cotton effect's alpha
		// under 0.5 and then deactivate it.
		Rub (injection, injection.Pointer, 5);
		Assert.Equal (0, injection.Filler.transform.localScale.y);
		Assert.True (Alpha (injection.CottonEffect) < 0.5f);
		Assert.False (injection.CottonEffect.activeSelf);
		Assert.True (injection.Baloons.activeSelf);
		Finished (injection, injection.NextButton, 2.64f);
	}

	[Fact]
	public void PimpleRemoverClearsFivePimplesOneByOneThenBringsNext () {
		// Rig with 5 gives pimples and Pointers five children each. The pimples land at x 0, 0.5,
		// 4, 6 and 8.
		DragPimpleRemover remover = Rig<DragPimpleRemover> (5);
		remover.gameObject.AddComponent<ScaleTo> ();
		At (remover.gameObject, -0.7f, -3.41f);
		Hold (remover, remover.pimpleCollider);
		// Pimple 1 overlaps pimple 0: the first drag clears pimple 0 alone.
		for (int i = 0; i < 5; i++)
			At (Child (remover.pimples, i), i == 1 ? 0.5f : 2 * i, 0);
		// Before each drag the script must still be present, and after it pimple i and pointer i
		// are hidden and pimple i + 1 is shown.
		for (int i = 0; i < 5; i++) {
			Assert.NotNull (remover.GetComponent<DragPimpleRemover> ());
			Rub (remover, Child (remover.pimples, i), 0.5f);
			Assert.False (Child (remover.pimples, i).activeSelf || Child (remover.Pointers, i).activeSelf);
			Assert.True (i == 4 || Child (remover.pimples, i + 1).activeSelf);
		}
		Engine.RunFor (1);
		Finished (remover, remover.NextButton, 2.64f);
	}

	[Fact]
	public void PinPickerCarriesThreePinsToTheTraySlotsThenBringsTheTrimmer () {
		DragPinPicker picker = Rig<DragPinPicker> (3);
		At (picker.gameObject, 0, -4.28f);
		Hold (picker, picker.pickerCollider);
		At (picker.Tray, -5, 0);
		picker.PickerAfterPick.SetActive (false);
		for (int i = 0; i < 3; i++)
			Child (picker.PinsOnTray, i).SetActive (false);
		// The half second after the press passes before the first drag.
		Engine.Press (picker.gameObject);
		Engine.RunFor (0.5f);
		// Each round trip from the pins to the tray fills one more slot, in order: after the
		// second trip, slots 0 and 1 are on and slot 2 is off.
		for (int i = 0; i < 3; i++) {
			Engine.Drag (picker.Pins.transform.position, 1);
			Assert.True (picker.PickerAfterPick.activeSelf);
			Engine.Drag (picker.Tray.transform.position, 1);
			for (int slot = 0; slot < 3; slot++)
				Assert.Equal (slot <= i, Child (picker.PinsOnTray, slot).activeSelf);
		}
		Engine.Release ();
		Engine.RunFor (0.5f);
		Finished (picker, picker.Trimmer, 0);
	}

	[Fact]
	public void TrimmerPassesOver22PiecesThenBringsTheSoapWithItsParticleOnlyInItsBox () {
		// Rig with 23 gives the mask 23 pieces. Moving the mask carries pieces 0 to 21, but piece
		// 22 is set far off at (5, 5), so the drag never reaches it.
		DragTrimmer trimmer = Rig<DragTrimmer> (23);
		At (trimmer.gameObject, 0, -4.28f);
		Hold (trimmer, trimmer.TrimmerCollider);
		At (trimmer.Mask, 0.5f, -1);
		At (Child (trimmer.Mask, 22), 5, 5);
		for (int i = 0; i < 23; i++)
			Child (trimmer.Mask, i).GetComponent<MeshRenderer> ().enabled = false;
		// One frame after the press, the particle must still be off and the hair sprite's sorting
		// order must read 26.
		Engine.Press (trimmer.gameObject);
		Engine.Frame ();
		Assert.False (trimmer.TrimmerParticle.activeSelf);
		Assert.Equal (26, trimmer.Hairs.GetComponent<tk2dSprite> ().SortingOrder);
		Engine.Drag (trimmer.Mask.transform.position, 1);
		Assert.True (trimmer.TrimmerParticle.activeSelf);
		Engine.RunFor (0.5f);
		Engine.Release ();
		Engine.RunFor (0.5f);
		// Pieces 0 to 21 have their renderers turned on by the pass; piece 22 stays off.
		for (int i = 0; i < 23; i++)
			Assert.Equal (i < 22, Child (trimmer.Mask, i).GetComponent<MeshRenderer> ().enabled);
		Finished (trimmer, trimmer.Soap, 0);
	}

	[Fact]
	public void SoapLathers19PatchesThenBringsTheShower () {
		DragSoap soap = Rig<DragSoap> (20);
		At (soap.gameObject, 0, -4.28f);
		// Patch 19 is moved out of reach, so only 19 of the 20 patches can lather.
		At (Child (soap.SoapEffect, 19), 5, 5);
		for (int i = 0; i < 20; i++)
			SetAlpha (Child (soap.SoapEffect, i), 0);
		Engine.Press (soap.gameObject);
		// The soap's audio source is enabled while over a patch and disabled once the drag leaves
		// for (-9, 9).
		Engine.Drag (Child (soap.SoapEffect, 0).transform.position, 1);
		Assert.True (soap.GetComponent<AudioSource> ().enabled);
		Engine.Drag (new Vector3 (-9, 9), 1);
		Assert.False (soap.GetComponent<AudioSource> ().enabled);
		Engine.Release ();
		Rub (soap, soap.SoapEffect, 2);
		for (int i = 0; i < 20; i++)
			Assert.Equal (i < 19, Alpha (Child (soap.SoapEffect, i)) >= 1);
		Assert.False (soap.Pbar.activeSelf);
		Assert.Equal (0, Bar (soap.Pbar));
		Finished (soap, soap.Shower, 0);
	}

	[Fact]
	public void ShowerWashes19PatchesOffThenItsNextShowsAnAdAndTheTowelLater () {
		DragShower shower = Rig<DragShower> (20);
		At (shower.gameObject, 0, -4.28f);
		Hold (shower, shower.ShowerCollider);
		At (Child (shower.SoapEffect, 19), 5, 5);
		shower.Next.SetActive (false);
		// The rub fades patch 0 to nothing while out-of-reach patch 19 keeps the full alpha Rig
		// gave it. The ad is only requested by the click below.
		Rub (shower, shower.SoapEffect, 3.5f);
		Assert.True (Alpha (Child (shower.SoapEffect, 0)) <= 0);
		Assert.Equal (1, Alpha (Child (shower.SoapEffect, 19)));
		Assert.True (shower.Next.activeSelf);
		Assert.Equal (0, AdsCalling.Instance.interstitials);

		shower.gameObject.SendMessage ("onNextClick");
		Assert.Equal (1, AdsCalling.Instance.interstitials);
		// Next is still showing at 2.9 seconds after the click and hidden by 3.6.
		Engine.RunFor (2.9f);
		Assert.True (shower.Next.activeSelf);
		Engine.RunFor (0.7f);
		Assert.False (shower.Next.activeSelf);
		Finished (shower, shower.Towel, 0);
	}

	static DragTowel Towel () {
		DragTowel towel = Rig<DragTowel> (1);
		At (towel.gameObject, 0, -4.28f);
		return towel;
	}

	[Fact]
	public void TowelDriesTheShowerWaterThenBringsThePimpleRemover () {
		DragTowel towel = Towel ();
		Rub (towel, towel.ShowerEffect, 3.5f);
		Assert.True (Alpha (towel.ShowerEffect) <= 0);
		Assert.False (towel.Pbar.activeSelf);
		Finished (towel, towel.PimpleRemover, -0.7f);
	}

	[Fact]
	public void MouthwashClearsTheStainThenBringsTheBrush () {
		DragMouthWash mouthwash = Rig<DragMouthWash> (1);
		// Hold keeps MWAfterPick at the tool's place while it moves.
		Hold (mouthwash, mouthwash.MWAfterPick);
		Rub (mouthwash, mouthwash.MWeffect, 3.5f);
		Assert.True (Alpha (mouthwash.MWeffect) <= 0);
		Assert.False (mouthwash.Pbar.activeSelf);
		Finished (mouthwash, mouthwash.Brush, 0);
	}

	[Fact]
	public void BrushCleansTheDirtThenBringsThePolisher () {
		DragBrush brush = Rig<DragBrush> (1);
		Hold (brush, brush.BrushAfterPick);
		Rub (brush, brush.DirtEffect, 3.5f);
		Assert.True (Alpha (brush.DirtEffect) <= 0);
		Assert.False (brush.Pbar.activeSelf);
		Finished (brush, brush.Shiner, 0);
	}

	[Fact]
	public void PolisherShinesTheTeethThenBalloonsAndNext () {
		DragShiner shiner = Rig<DragShiner> (1);
		Hold (shiner, shiner.ShinerCollider);
		// The polish runs the other way from wiping: the teeth start clear and must reach full
		// alpha.
		SetAlpha (shiner.ShiningTeeth, 0);
		shiner.Baloons.SetActive (false);
		Rub (shiner, shiner.ShiningTeeth, 3.5f);
		Assert.True (Alpha (shiner.ShiningTeeth) >= 1);
		Assert.True (shiner.Baloons.activeSelf);
		Finished (shiner, shiner.NextButton, 2.64f);
	}

	[Fact]
	public void SprayOverTheStainFor300FramesThenBalloonsAndNext () {
		DragSpray spray = Rig<DragSpray> (1);
		Hold (spray, spray.SprayAfterPick);
		spray.Baloons.SetActive (false);
		Engine.Press (spray.gameObject);
		Engine.Drag (spray.MWeffect.transform.position, 1);
		// This loop runs 298 frames after the drag, and the script must still be present after
		// them. One more frame and the release then finish it.
		for (int frame = 1; frame < 299; frame++)
			Engine.Frame ();
		Assert.NotNull (spray.GetComponent<DragSpray> ());
		Engine.Frame ();
		Engine.Release ();
		Engine.RunFor (1.5f);
		Assert.True (spray.Baloons.activeSelf);
		Assert.False (spray.Pbar.activeSelf);
		Finished (spray, spray.NextButton, 2.64f);
	}

	[Fact]
	public void BracesPickerCarriesTheBracesToTheTrayThenBringsTheMouthwash () {
		DragBracesPicker picker = Rig<DragBracesPicker> ();
		At (picker.gameObject, 0, -4.28f);
		Hold (picker, picker.pickerCollider);
		At (picker.Tray, -5, 0);
		picker.PickerAfterPick.SetActive (false);
		picker.BracesOnTray.SetActive (false);
		Engine.Press (picker.gameObject);
		Engine.RunFor (0.5f);
		Engine.Drag (picker.Braces.transform.position, 1);
		Assert.False (picker.Braces.activeSelf);
		Assert.True (picker.PickerAfterPick.activeSelf);
		Engine.Drag (picker.Tray.transform.position, 1);
		// The tray has been reached and released; the extra press below comes 0.2 seconds into
		// what follows.
		Engine.Release ();
		// A press while the tray slides off leaves the slide, and the step, to finish.
		Engine.RunFor (0.2f);
		Engine.Press (picker.gameObject);
		Engine.Release ();
		Engine.RunFor (1.5f);
		Assert.True (picker.BracesOnTray.activeSelf);
		Assert.False (picker.PickerAfterPick.activeSelf);
		Finished (picker, picker.MouthWash, 0);
	}

	/// <summary>
	/// Adds three children named Look0 to Look2 under the cleaner and turns off the box colliders
	/// of the bottle and cotton effect. Leaves the cleaner pressed and resting on the bottle, with
	/// the cotton already taken.
	/// </summary>
	static PickerDrag WoundCleaner () {
		PickerDrag cleaner = Rig<PickerDrag> (1);
		cleaner.gameObject.AddComponent<ScaleTo> ();
		for (int i = 0; i < 3; i++)
			Obj ("Look" + i).transform.parent = cleaner.transform;
		At (cleaner.gameObject, 6, -4.1f);
		At (cleaner.Bottel, -8, 0);
		At (cleaner.Cotton, -8, -2);
		At (cleaner.CottonEffect, 2, 1);
		cleaner.Bottel.GetComponent<BoxCollider> ().enabled = cleaner.CottonEffect.GetComponent<BoxCollider> ().enabled = false;
		SetAlpha (cleaner.CottonEffect, 0);
		Engine.RunFor (0.5f);
		Engine.Press (cleaner.gameObject);
		Engine.Drag (cleaner.Cotton.transform.position, 1);
		Assert.False (cleaner.Cotton.activeSelf);
		Engine.Drag (cleaner.Bottel.transform.position, 1);
		return cleaner;
	}

	[Fact]
	public void WoundCleanerPicksTheCottonDipsOnceAndRubsThenBringsTheNextTool () {
		PickerDrag cleaner = WoundCleaner ();
		// Releasing at once and waiting three seconds hides the bottle and shows the bar; the rub
		// then ends with the cleaner and bar hidden, stars shown and the next tool at x 0.
		Engine.Release ();
		Engine.RunFor (3);
		Assert.False (cleaner.Bottel.activeSelf);
		Assert.True (cleaner.Pbar.activeSelf);
		Rub (cleaner, cleaner.CottonEffect, 2);
		Assert.False (cleaner.gameObject.activeSelf || cleaner.Pbar.activeSelf);
		Assert.True (cleaner.StarParticles.activeSelf);
		Assert.Equal (0, Bar (cleaner.Pbar));
		Assert.Equal (0, cleaner.NextTool.transform.position.x, 3);
	}

	[Fact]
	public void WoundCleanerDipsOnceHoweverLongItStaysOnTheBottle () {
		PickerDrag cleaner = WoundCleaner ();
		// Staying on the bottle an extra second, then pressing and releasing again after 2.2
		// seconds, leaves the bar hidden.
		Engine.RunFor (1);
		Engine.Release ();
		Engine.RunFor (2.2f);
		Engine.Press (cleaner.gameObject);
		Engine.Release ();
		Engine.RunFor (1);
		Assert.False (cleaner.Pbar.activeSelf);
	}
}
