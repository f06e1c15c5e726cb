/* 叉服王座 | 礼券商城 */
// 叉服王座-礼券商城界面[23]
using UnityEngine;
using System.Collections;

/// <summary>
/// Tip window for a shop good. It closes itself 7 seconds after opening, or earlier when the item's
/// HideTips hides it.
/// </summary>
public class CrossServerShopTips : NGUI_windowBase {
	/* 礼券商城道具hover显示 */
	public UILabel labelName;
	public UILabel labelType;
	public UILabel labelDesc;
	public UILabel labelNum;
	
	
	protected override void begin() {
		base.begin();
		StartCoroutine(closePanle());
	}
	
	
	private IEnumerator closePanle() {
		/* 一定时长后关闭窗口 */
		yield return new WaitForSeconds(7);
		hideWindow() ;
	}
	
	
	/// <summary>
	/// The caller passes the stock line already formatted.
	/// </summary>
	public void initPanel(string strName, string strType, string strDesc, string strNum) {
		/* 初始化商品信息 */
		labelName.text = strName;
		labelType.text = strType ;
		labelDesc.text = strDesc ;
		labelNum.text = strNum ;
	}
	
}
