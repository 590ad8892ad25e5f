/*
 * Special yellow cat. It shares the YellowCat type string, shows the YellowCat_bomb sprite and
 * clears through BombDestroyLogic. FinishDestroy replaces it with a ColorCatBomb for is5 or a new
 * YellowCatBomb for is4; otherwise it empties its block.
 */
using UnityEngine;


public class YellowCatBomb : Gem {
	
	public YellowCatBomb(Vector3 position, Quaternion rotation, GameObject parent) {
		
		isDestroy = false;

		// Create Gem
		_gemGameObject = Object.Instantiate(GemStatic.catPrefab, position, rotation) as GameObject;
		_gemGameObject.transform.parent = parent.transform;
       _gemController = _gemGameObject.GetComponent<GemController>();
		
       _gemController.LinkGem(this);

		
		// Setup properties.
		type = "YellowCat";
		// Being special makes a miss return to YellowCat_bomb instead of _idle, and PlayBounce
		// skips this gem.
		isSpacial = true;

		_gemController.SetSprite("YellowCat_bomb");
		
				
	}
	
	
	public override void DestroyGem(int score) {
		
		// No effect unless ready. DestroyAnimation finishes at once, so FinishDestroy runs inside
		// this call.
		if (isReadyToDestroy) {
			
			isDestroy = true;

			GemStatic.comboTimer.GetCombo(1);
			
			GemStatic.gemDestroyer.CountDestroyGem(score);
			
			BombDestroyLogic(score);
			
			
			_gemController.DestroyAnimation(score);
		} else {
		
			
		}
	}
	
	public override void FinishDestroy() {
		
		isDestroy = true;
		
		if (is5) {
			
			Gem cb = new ColorCatBomb(currentBlock.gameObject.transform.position, 
			currentBlock.gameObject.transform.rotation, 
			GemStatic.board);
			
			
			_gemController.currentBlock.GetGem(cb);
			cb.currentBlock = _gemController.currentBlock;
			
			Object.Destroy(_gemGameObject);
			
		} else if (is4) {
			
			Gem yc_b = new YellowCatBomb(currentBlock.gameObject.transform.position, 
			currentBlock.gameObject.transform.rotation, 
			GemStatic.board);
			
			_gemController.currentBlock.GetGem(yc_b);
			yc_b.currentBlock = _gemController.currentBlock;
			
			// The rebuilt bomb goes back on the update list; the ColorCatBomb branch skips this
			// step.
			GemStatic.gemDestroyer.AddUpdateList(yc_b);
			
			Object.Destroy(_gemGameObject);
			
			
		} else {
			
			// Guarded because the controller may have no block.
			if (_gemController.currentBlock != null) {
				_gemController.currentBlock.GemDestroy();
			}			
			
			Object.Destroy(_gemGameObject);
		}

	}
	
	public override void OnClick() {
		
		GemStatic.player.StartSwap(this);
		
	}
	
	public override void RandomGem(string newColor) {
		
		_gemController.RamdomNewGemAnimation(newColor);
		
	}
	
}
