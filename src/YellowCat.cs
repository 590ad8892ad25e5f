/*
 * Plain yellow cat gem. It is built from the shared cat prefab with the YellowCat_idle sprite and
 * clears through NormalDestroyLogic. When destroyed it leaves a ColorCatBomb when is5 is set, a
 * YellowCatBomb when is4 is set, or an empty block.
 */
using UnityEngine;


public class YellowCat : Gem {
	
	public YellowCat(Vector3 position, Quaternion rotation, GameObject parent) {
		
		isDestroy = false;

		// Create Gem
		_gemGameObject = Object.Instantiate(GemStatic.catPrefab, position, rotation) as GameObject;
		_gemGameObject.transform.parent = parent.transform;
       _gemController = _gemGameObject.GetComponent<GemController>();
		
       _gemController.LinkGem(this);

		
		// Setup properties.
		type = "YellowCat";
		// YellowCatBomb shares this type string, so both are matched by the same colour sweep.
		isSpacial = false;

		_gemController.SetSprite("YellowCat_idle");
		
				
	}
	
	
	public override void DestroyGem(int score) {
		
		// No effect unless ready. The score is counted before NormalDestroyLogic runs, and the gem
		// then finishes destroy immediately.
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
		
		// is5 is checked first, so a gem with both flags set becomes a ColorCatBomb.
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
			
			// Only this replacement is queued on the destroyer's update list.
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
