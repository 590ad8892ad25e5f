/*
 * Plain white cat gem. It is spawned from the shared cat prefab with the WhiteCat_idle sprite, is
 * not special, and clears through NormalDestroyLogic. On FinishDestroy it turns into a
 * ColorCatBomb when is5 is set or a WhiteCatBomb when is4 is set; otherwise it empties its block.
 */
using UnityEngine;


public class WhiteCat : Gem {
	
	public WhiteCat(Vector3 position, Quaternion rotation, GameObject parent) {
		
		isDestroy = false;

		// Create Gem
		_gemGameObject = Object.Instantiate(GemStatic.catPrefab, position, rotation) as GameObject;
		_gemGameObject.transform.parent = parent.transform;
       _gemController = _gemGameObject.GetComponent<GemController>();
		
       _gemController.LinkGem(this);

		
		// Setup properties.
		type = "WhiteCat";
		isSpacial = false;

		_gemController.SetSprite("WhiteCat_idle");
		
				
	}
	
	
	public override void DestroyGem(int score) {
		
		// Combo and score are counted before NormalDestroyLogic, and the gem then finishes destroy
		// immediately.
		if (isReadyToDestroy) {

			isDestroy = true;

			GemStatic.comboTimer.GetCombo(1);
			
			GemStatic.gemDestroyer.CountDestroyGem(score);
			
			NormalDestroyLogic(score);
			
			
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
			
			// The replacement bomb takes this block and is queued on the update list; the is5
			// branch does not queue its gem.
			Gem wc_b = new WhiteCatBomb(currentBlock.gameObject.transform.position, 
			currentBlock.gameObject.transform.rotation, 
			GemStatic.board);
			
			_gemController.currentBlock.GetGem(wc_b);
			wc_b.currentBlock = _gemController.currentBlock;
			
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
