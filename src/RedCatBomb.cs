/*
 * Red special cat. It is created on a block from the shared cat prefab with the RedCat_bomb sprite
 * and clears through BombDestroyLogic. When FinishDestroy runs with is5 or is4 set, it leaves a
 * ColorCatBomb or a fresh RedCatBomb in its block instead of emptying it.
 */
using UnityEngine;


public class RedCatBomb : Gem {
	
	public RedCatBomb(Vector3 position, Quaternion rotation, GameObject parent) {
		
		isDestroy = false;

		// Create Gem
		_gemGameObject = Object.Instantiate(GemStatic.catPrefab, position, rotation) as GameObject;
		_gemGameObject.transform.parent = parent.transform;
       _gemController = _gemGameObject.GetComponent<GemController>();
		
       _gemController.LinkGem(this);

		
		// Setup properties.
		type = "RedCat";
		isSpacial = true;

		_gemController.SetSprite("RedCat_bomb");
		
				
	}
	
	
	public override void DestroyGem(int score) {
		
		// No effect unless ready. DestroyAnimation finishes at once, so FinishDestroy runs before
		// this method returns.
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

		// is5 is tested before is4. Only the is4 replacement is put on the destroyer's update
		// list; the ColorCatBomb is placed in the block without it.
		if (is5) {
			
			Gem cb = new ColorCatBomb(currentBlock.gameObject.transform.position, 
			currentBlock.gameObject.transform.rotation, 
			GemStatic.board);

			_gemController.currentBlock.GetGem(cb);
			cb.currentBlock = _gemController.currentBlock;			
			
			Object.Destroy(_gemGameObject);
			
		} else if (is4) {
			
			RedCatBomb rc_b = new RedCatBomb(currentBlock.gameObject.transform.position, 
			currentBlock.gameObject.transform.rotation, 
			GemStatic.board);						

			// Re-create RedCatBomb;
			_gemController.currentBlock.GetGem(rc_b);								
			rc_b.currentBlock = _gemController.currentBlock;
			
			GemStatic.gemDestroyer.AddUpdateList(rc_b);
			
			Object.Destroy(_gemGameObject);
			
		} else {
			
			// For plain removal, the block is told its gem is gone, when there is a block, before
			// the GameObject is destroyed.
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
