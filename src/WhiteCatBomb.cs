/*
 * Special white cat. It has the same type string as WhiteCat but is marked special, shows the
 * WhiteCat_bomb sprite and clears through BombDestroyLogic. FinishDestroy swaps in a ColorCatBomb
 * for is5 or another WhiteCatBomb for is4; otherwise it empties the block.
 */
using UnityEngine;


public class WhiteCatBomb : Gem {
	
	public WhiteCatBomb(Vector3 position, Quaternion rotation, GameObject parent) {
		
		isDestroy = false;

		// Create Gem
		_gemGameObject = Object.Instantiate(GemStatic.catPrefab, position, rotation) as GameObject;
		_gemGameObject.transform.parent = parent.transform;
       _gemController = _gemGameObject.GetComponent<GemController>();
		
       _gemController.LinkGem(this);

		
		// Setup properties.
		type = "WhiteCat";
		// Being special makes a miss return to WhiteCat_bomb instead of _idle, and PlayBounce
		// skips this gem.
		isSpacial = true;

		_gemController.SetSprite("WhiteCat_bomb");
		
				
	}
	
	
	public override void DestroyGem(int score) {
		
		// No effect unless ready. isDestroy is set before the combo, score and bomb logic run.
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
			
			Gem wc_b = new WhiteCatBomb(currentBlock.gameObject.transform.position, 
			currentBlock.gameObject.transform.rotation, 
			GemStatic.board);
			
			_gemController.currentBlock.GetGem(wc_b);
			wc_b.currentBlock = _gemController.currentBlock;
			
			// The new bomb is queued on the destroyer's update list, which the is5 branch does not
			// do.
			GemStatic.gemDestroyer.AddUpdateList(wc_b);
			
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
