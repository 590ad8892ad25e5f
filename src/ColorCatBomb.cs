/*
 * Turns a tapped special cat into a colour sweep. OnClick passes combo × 30 to DestroyGem, which
 * takes a colour from RandomNonHandColor and collects every grid gem of that type. It starts each
 * match's destroy animation, then plays this gem's root animation. When the double colour bomb
 * power-up is bought, two different colours are drawn. The first sweep passes DestroyColor2 to
 * GemController as a callback, and GemController runs the second sweep once the first root clip
 * ends; the fields carry the second colour and score between the two calls.
 */
using UnityEngine;
using System.Collections.Generic;


public class ColorCatBomb : Gem {
	
	public ColorCatBomb(Vector3 position, Quaternion rotation, GameObject parent) {
		
		isDestroy = false;

		// Create Gem
		_gemGameObject = Object.Instantiate(GemStatic.catPrefab, position, rotation) as GameObject;
		_gemGameObject.transform.parent = parent.transform;
       _gemController = _gemGameObject.GetComponent<GemController>();
		
       _gemController.LinkGem(this);
		
		// Setup properties.
		type = "Color";

		isSpacial = true;

		_gemController.SetSprite("ColorCat_idle");
				
	}
	

	// Color2 Callback
	public void DestroyColor2() {

		// Second sweep, called by GemController after the first root clip has finished and the
		// game has been unpaused. color2score follows the same score rule as DestroyGem.
		List<Gem> _colorFindList = DestroyColor(color2);
			
		int _combo = GemStatic.comboTimer.combo;
		if (color2score <= _combo * 30) {
			color2score = color2score * _colorFindList.Count;
		}

		GemStatic.comboTimer.GetCombo(_colorFindList.Count);

		// Find
		foreach (Gem g in _colorFindList) {

			g.currentBlock.DisplayFirework(g.isSpacial);

			g.gemController.PlayRandomDestroyAnimation(color2score);

		}
		
		// Set before the two-argument root animation, which plays color2's clip and, having no
		// callback, ends in DestroyAnimation and FinishDestroy.
		type = color2;
		GemStatic.gemDestroyer.CountDestroyGem(color2score);

		currentBlock.DisplayFirework(isSpacial);

		_gemController.PlayRootRandomDestroyAnimation(color2, color2score);
		
	}

	/// <summary>
	/// color1, color2 and color2score are set only on the double-bomb path and read back in
	/// DestroyColor2.
	/// </summary>
	private string color1;
	private string color2;
	private int color2score;
	
	public override void DestroyGem(int score) {
		
		// When isReadyToDestroy is false the call has no effect; both branches set isDestroy
		// before anything else.
		if (isReadyToDestroy) {

			if (GemStatic.powerUpController.isBuyDoubleColorBomb) {


				isDestroy = true;
				
				GemStatic.comboTimer.GetCombo(1);
				
				// Random nonHandle color1 and color2.
				color1 = RandomNonHandColor();
				color2 = RandomNonHandColor();
				color2score = score;
				
				// Both colours are redrawn together until they differ, so the two sweeps never
				// target the same type.
				while (color1 == color2) {
					color1 = RandomNonHandColor();
					color2 = RandomNonHandColor();
				}
				
				// Find
				List<Gem> _colorFindList = DestroyColor(color1);
				
				int _combo = GemStatic.comboTimer.combo;
				// A score is multiplied by the match count only while it is at most combo × 30.
				// With combo 2, a score of 60 and four matches gives 240, a score of 90 is left as
				// is, and a score of 60 with no matches becomes 0.
				if (score <= _combo * 30) {
					score = score * _colorFindList.Count;
				}
				GemStatic.comboTimer.GetCombo(_colorFindList.Count);

				foreach (Gem g in _colorFindList) {

					g.currentBlock.DisplayFirework(g.isSpacial);
 
					g.gemController.PlayRandomDestroyAnimation(score);
 
				}
				
				type = color1;

				// Pass CallBack.
				_gemController.PlayRootRandomDestroyAnimation(color1, score, new CallBackGemControllerMethod(DestroyColor2));

			} else {

			
				isDestroy = true;
				
				GemStatic.comboTimer.GetCombo(1);
				
				
				string newType = RandomNonHandColor();
				// The scan runs while this gem still has type "Color", and the type is changed
				// only afterwards.
				List<Gem> _colorFindList = DestroyColor(newType);
				type = newType;


				int _combo = GemStatic.comboTimer.combo;
			
				if (score <= _combo * 30) {
					score = score * _colorFindList.Count;
				}
				
				
				GemStatic.comboTimer.GetCombo(_colorFindList.Count);
				
				foreach (Gem g in _colorFindList) {

					g.currentBlock.DisplayFirework(g.isSpacial);
 
			    	g.gemController.PlayRandomDestroyAnimation(score);

 
				}
				
				GemStatic.gemDestroyer.CountDestroyGem(score);
				
				currentBlock.DisplayFirework(isSpacial);
				_gemController.PlayRootRandomDestroyAnimation(newType, score);

			}

		} else {


		}

	}
	
	public override void FinishDestroy() {
		
		isDestroy = true;

		_gemController.currentBlock.GemDestroy();
		
		Object.Destroy(_gemGameObject);
	}
	
	public override void OnClick() {
		
		if (GemStatic.player.isControl) {

			GemStatic.frenzyTimer.GetFrenzy();

			int _combo = GemStatic.comboTimer.combo;
			
			DestroyGem(_combo * 30);
		}
	}
	
	public override void RandomGem(string newColor) {
		
	}
	
	/////////////// ColorCat Special!!!
	public List<Gem> DestroyColor(string color) {	

		GemDestroyer gemDestroyer = GemStatic.gemDestroyer;
		
		List<Gem> colorFindList = new List<Gem>();

		// Walks the grid from the last row and column back to [0,0] and skips null cells. Each
		// match is taken off the update list before it is added, and the list comes back empty,
		// not null, when nothing matches.
		for (int y = gemDestroyer.gRow-1; y >= 0; y--) {
			for(int x = gemDestroyer.gColumn-1; x >= 0; x--) {
				if(gemDestroyer.gem[y,x] != null) {
					if (gemDestroyer.gem[y,x].type == color) {
						
						gemDestroyer.RemoveUpdateList(gemDestroyer.gem[y,x]);

						colorFindList.Add(gemDestroyer.gem[y,x]);
					}
				}
			} //for
		} //for
 

		return colorFindList;
		
	}
	
}
