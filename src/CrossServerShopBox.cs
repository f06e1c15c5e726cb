/* 叉服王座 | 礼券商城 */
// 叉服王座-礼券商城界面[23]
using UnityEngine;

/// <summary>
/// Paged container for shop goods. The base calls CreateButton for each slot with the good's index.
/// </summary>
public class CrossServerShopBOX : NGUI_contentBase1 {
	/* 王座商店背包 */
	
	private int cleanGC_count = 0;
	
	
	public override void initAllButton(GameObject each) {
		/* 初始化礼包样式 */
		CrossServerShopBOXItem shopItem = each.GetComponent<CrossServerShopBOXItem>();
		// Each item's icon gets its own material at init, so later texture changes touch only that
		// item.
		shopItem.ico.material = new Material(shopItem.ico.material);
	}
	
	public override void CreateButton(int index, GameObject page , int buttonIndex) {
		/* 对礼包分配样式 */
		cleanGC_count ++ ;
		if (cleanGC_count >= 20 * pageChildCount) {
			cleanGC_count = 0 ;
			game_manager.gameManager.cleanMemory();
		}
		CrossServerShop fatherWindow_t = fatherWindow as CrossServerShop ;
		GameObject shopBoxItem = page.transform.GetChild(buttonIndex).gameObject;
		// The last page's slots past the last good stay empty.
		shopBoxItem.SetActive(index < fatherWindow_t.getShopJson().Count);
		if (index >= fatherWindow_t.getShopJson().Count) {
			return;
		}
		CrossServerShopBOXItem shopBoxItem_item = shopBoxItem.GetComponent<CrossServerShopBOXItem>();
		shopBoxItem_item.setFatherWindow(fatherWindow);
		// Assumes twelve goods per page: index 13 gives page 1.
		shopBoxItem_item.pageNum = index / 12;
		shopBoxItem_item.ShowUI(fatherWindow_t.getShopJson() , index);
	}
	
}
