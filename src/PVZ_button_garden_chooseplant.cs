/*
 * Lets the player put a plant from the choose-plant list into a garden grid, either by tapping the
 * button or by dragging it. A press opens the own or friend garden table window, chosen by
 * comparing the player id with the garden id, and caches it in a field. A mostly horizontal first
 * drag event is left to the list for scrolling. Any other drag hides the list, spawns a floating
 * plant copy (tmpxx) that snaps to grid cells, and calls can_set to colour its base and set isSet.
 * On release, a tap searches for a free cell with GetEmptyCell_ID, while a drag uses the table
 * window's current cell; both queue one add request with the cell id split as x = id/10 and y =
 * id%10. DragState, the cached windows, father_win and tmpxx carry state between OnPress, OnDrag
 * and can_set, so OnDrag's first-event branch must run before any snapping or drag drop.
 */
using UnityEngine;
using LitJson;

public class PVZ_button_garden_chooseplant : NGUI_buttonBase
{
	public UILabel plantLV;
	public UITexture ico;
	public UISprite background;
	public UIFilledSprite HpBar;
	/// <summary>
	/// Plant data for this button: its id goes into the add request, and Get_width/Get_height (1x1
	/// or 2x1) choose which checks run and which sprite names are used.
	/// </summary>
	public PVZ_organisms_info info;
	/// <summary>
	/// 0 means no drag has started in this gesture, -1 means the gesture is left to list scrolling
	/// or a drag was aborted, and 1 means the floating plant is being dragged; OnPress turns -1
	/// back into 0.
	/// </summary>
	private int dragState = 0;

	/// <summary>
	/// Floating plant copy made on the first drag event, then destroyed on drop or when it is
	/// dragged past the screen edge.
	/// </summary>
	public GameObject tmpxx;
	/// <summary>
	/// Opened on press and kept here; on a drop and in can_set, whichever of the two is non-null
	/// decides which garden's rules apply.
	/// </summary>
	private PVZ_window_gardentable_my win_gardentable_my;
	private PVZ_window_gardentable_friend win_gardentable_friend;
	private PVZ_plantMove  plantMove_tmp;
	/// <summary>
	/// True only while the last can_set call accepted the snapped cell; every off-grid move and
	/// every can_set call clear it first, and a drop while it is false sends nothing.
	/// </summary>
	private bool isSet = false;

	/// <summary>
	/// Set when a drag starts; can_set and the drag-drop path read its win_garden to look up
	/// planted cells.
	/// </summary>
	public PVZ_window_gardenChoosePlantpanle father_win;


	public int DragState
	{
		get{ 
			return dragState;
		}
		set{ 
			dragState = value;
		}
	}
	
	/// <summary>
	/// Overridden with an empty body; tap placement runs from OnPress on release instead.
	/// </summary>
	public override void DoClickEvent(){
	}

	/// <summary>
	/// Removes the garden task's guide arrow from the choose-plant panel while that task is still
	/// open.
	/// </summary>
	private void CheckTask()
	{
		if( PVZ_windowTask.taskClass.duty_code == "garden"&&PVZ_windowTask.taskClass.status == "0" )
		{
			PVZ_window_gardenChoosePlantpanle father = NGUI_manager.UIScaleRoot.transform.FindChild("PVZ_window_gardenChoosePlantpanle").GetComponent<PVZ_window_gardenChoosePlantpanle>();
			if( father != null)
			{
				if( father.transform.FindChild("root").FindChild("Arrorw") != null )
				{
					PVZ_window_garden win_garden = GameObject.Find("PVZ_window_garden").GetComponent<PVZ_window_garden>();
					// The garden window's arrow flag is cleared before the panel's arrow object is
					// destroyed.
					win_garden.IsShowGardenArrow = false;
					// Once the arrow is gone, the FindChild check above returns null, so later
					// calls do nothing.
					Destroy(father.transform.FindChild("root").FindChild("Arrorw").gameObject);
				}
			}
		}
	}
	
	private void OnDrag(Vector2 delta){
		// Scrolling is switched on at every event so a new gesture can scroll the list; it is
		// switched off below once a plant drag begins.
		gameObject.GetComponent<UIDragPanelContents>().enabled = true;
		// Only the first event of a gesture can choose scrolling: delta (10, 2) gives |10| > |2*4|
		// = 8, so the state becomes -1, while (10, 3) gives 10 < 12 and the plant drag starts.
		if (Mathf.Abs (delta.x) > Mathf.Abs (delta.y*4)&&DragState == 0) {
			DragState = -1;
		}
		// Runs on every drag event, including scrolling ones.
		CheckTask ();
		Vector2 mousePos = Vector2.zero;
		if (DragState == -1) {
			return;
		}
		// First event of a plant drag: hides the list, builds the floating copy and opens the
		// matching table.
		if (DragState == 0) {
			gameObject.GetComponent<UIDragPanelContents>().enabled = false;
			NGUI_manager.setWindowVisible(false,fatherWindow.gameObject);
			father_win = fatherWindow.GetComponent<PVZ_window_gardenChoosePlantpanle>();
			// Unity's == treats a destroyed object as null, so after a drop has destroyed tmpxx a
			// fresh copy is made here.
			if( tmpxx == null )
			{
				tmpxx = game_manager.Create_NGUI_Obj("PVZ_plantMove");
			}
			plantMove_tmp    = tmpxx.GetComponent<PVZ_plantMove>();
			plantMove_tmp.set_info( info );
			plantMove_tmp.creatMove();

			// At tutorial step 18 a drag advances one step here and another on drop at step 19.
			if( game_manager.Player.newPlayer_win!=null&&game_manager.Player.newPlayer_win.STEP == 18)
			{
				game_manager.Player.newPlayer_win.MoveNextStep();
				game_manager.Player.newPlayer_win.refresh();
			}


			if( game_manager.Player.Id  != game_manager.Player.garden.get_garden_ID())
			{
				win_gardentable_friend = NGUI_manager.openWindow("PVZ_window_gardentable_friend" ).GetComponent<PVZ_window_gardentable_friend>();
				win_gardentable_friend.win_garden = fatherWindow.GetComponent<PVZ_window_gardenChoosePlantpanle>().win_garden;
				win_gardentable_friend.initPanle();
				// Parenting under the table's root puts the copy's localPosition in the table's
				// space, which the edge check below uses.
				tmpxx.transform.parent = win_gardentable_friend.transform.FindChild("root");
			}else if( game_manager.Player.Id  == game_manager.Player.garden.get_garden_ID()){
				win_gardentable_my = NGUI_manager.openWindow("PVZ_window_gardentable_my" ).GetComponent<PVZ_window_gardentable_my>();
				win_gardentable_my.win_garden = fatherWindow.GetComponent<PVZ_window_gardenChoosePlantpanle>().win_garden;
				win_gardentable_my.initPanle();
				tmpxx.transform.parent = win_gardentable_my.transform.FindChild("root");
			}
			
			mousePos = NGUI_manager.getMousePosition();
			tmpxx.transform.position = new Vector3( mousePos.x,mousePos.y,fatherWindow.transform.position.z );
			tmpxx.transform.localScale = new Vector3(1f,1f,1f);
			
			// Every later event of this gesture takes the else branch below.
			DragState = 1;
		} else {
			// The next local position is scaled to pixels and compared with half the screen on
			// each axis; at width 960 the allowed x range is -480 to 480, and going past it aborts
			// through dragError.
			if( tmpxx.transform.parent != null)
			{
				if( ((tmpxx.transform.localPosition.x+delta.x)*game_manager.screenScaleX) < -Screen.width/2 ||
				   ((tmpxx.transform.localPosition.x+delta.x)*game_manager.screenScaleX) > Screen.width/2 )
				{
					dragError();
					return;
				}
				if( ((tmpxx.transform.localPosition.y+delta.y)*game_manager.screenScaleY) > Screen.height/2 ||
				   ((tmpxx.transform.localPosition.y+delta.y)*game_manager.screenScaleY) < -Screen.height/2 )
				{
					dragError();
					return;
				}
			}

			// Friend table: the six cell objects serve as grid lines. The column edges are the x
			// values of cell02, cell12, cell22 and cell32, plus one more column of the same width
			// past cell32. The row edges are the y values of cell00, cell01 and cell02, plus one
			// more row below cell00.
			if( game_manager.Player.Id  != game_manager.Player.garden.get_garden_ID())
			{
				mousePos = NGUI_manager.getMousePosition();
				Vector2 pos02 = win_gardentable_friend.cell02.transform.position;
				Vector2 pos12 = win_gardentable_friend.cell12.transform.position;
				Vector2 pos22 = win_gardentable_friend.cell22.transform.position;
				Vector2 pos32 = win_gardentable_friend.cell32.transform.position;
				Vector2 pos01 = win_gardentable_friend.cell01.transform.position;
				Vector2 pos00 = win_gardentable_friend.cell00.transform.position;
			
				// Inside a column the copy snaps to the centre of its row band; the tests are
				// strict, so a pointer exactly on a line falls to the off-grid case.
				if( mousePos.x>pos02.x && mousePos.x < pos12.x )
				{
					if( mousePos.y>pos01.y&&mousePos.y<pos02.y )
					{
						tmpxx.transform.position = new Vector3( (pos02.x+pos12.x)/2, 
					                                       (pos02.y+pos01.y)/2, 
					                                       tmpxx.transform.position.z );
						can_set();
					}else if( mousePos.y<pos01.y&&mousePos.y>pos00.y)
					{
						tmpxx.transform.position = new Vector3( (pos02.x+pos12.x)/2, 
						                                       (pos01.y+pos00.y)/2, 
						                                       tmpxx.transform.position.z );
						can_set();
					}else if( mousePos.y<pos00.y && mousePos.y>(pos00.y-(pos01.y-pos00.y)))
					{
						tmpxx.transform.position = new Vector3( (pos02.x+pos12.x)/2, 
						                                       (pos00.y+pos01.y)/2-(pos01.y-pos00.y), 
						                                       tmpxx.transform.position.z );
						can_set();
					}else{
						tmpxx.transform.position = new Vector3( mousePos.x,mousePos.y,tmpxx.transform.position.z );
						if( info.Get_width()==1)
						{
							plantMove_tmp.buttom.spriteName = "red";
						}else if ( info.Get_width()==2)
						{
							plantMove_tmp.buttom.spriteName = "redx2";
						}
						isSet = false;
					}
				}else if( mousePos.x>pos12.x && mousePos.x < pos22.x )
				{
					if( mousePos.y>pos01.y&&mousePos.y<pos02.y )
					{
						tmpxx.transform.position = new Vector3( (pos22.x+pos12.x)/2, 
						                                       (pos02.y+pos01.y)/2, 
						                                       tmpxx.transform.position.z );
						can_set();
					}else if( mousePos.y<pos01.y&&mousePos.y>pos00.y)
					{
						tmpxx.transform.position = new Vector3( (pos22.x+pos12.x)/2, 
						                                       (pos01.y+pos00.y)/2, 
						                                       tmpxx.transform.position.z );
						can_set();
					}else if( mousePos.y<pos00.y && mousePos.y>(pos00.y-(pos01.y-pos00.y)))
					{
						tmpxx.transform.position = new Vector3( (pos22.x+pos12.x)/2, 
						                                       (pos00.y+pos01.y)/2-(pos01.y-pos00.y), 
						                                       tmpxx.transform.position.z );
						can_set();
					}else{
						tmpxx.transform.position = new Vector3( mousePos.x,mousePos.y,tmpxx.transform.position.z );
						if( info.Get_width()==1)
						{
							plantMove_tmp.buttom.spriteName = "red";
						}else if ( info.Get_width()==2)
						{
							plantMove_tmp.buttom.spriteName = "redx2";
						}
						isSet = false;
					}
				}else if( mousePos.x>pos22.x && mousePos.x < pos32.x )
				{
					if( mousePos.y>pos01.y&&mousePos.y<pos02.y )
					{
						tmpxx.transform.position = new Vector3( (pos22.x+pos32.x)/2, 
						                                       (pos02.y+pos01.y)/2, 
						                                       tmpxx.transform.position.z );
						can_set();
					}else if( mousePos.y<pos01.y&&mousePos.y>pos00.y)
					{
						tmpxx.transform.position = new Vector3( (pos22.x+pos32.x)/2, 
						                                       (pos01.y+pos00.y)/2, 
						                                       tmpxx.transform.position.z );
						can_set();
					}else if( mousePos.y<pos00.y && mousePos.y>(pos00.y-(pos01.y-pos00.y)))
					{
						tmpxx.transform.position = new Vector3( (pos22.x+pos32.x)/2, 
						                                       (pos00.y+pos01.y)/2-(pos01.y-pos00.y), 
						                                       tmpxx.transform.position.z );
						can_set();
					}else{
						tmpxx.transform.position = new Vector3( mousePos.x,mousePos.y,tmpxx.transform.position.z );
						if( info.Get_width()==1)
						{
							plantMove_tmp.buttom.spriteName = "red";
						}else if ( info.Get_width()==2)
						{
							plantMove_tmp.buttom.spriteName = "redx2";
						}
						isSet = false;
					}
				}else if( mousePos.x>pos32.x && mousePos.x < (pos32.x*2-pos22.x))
				{
					if( mousePos.y>pos01.y&&mousePos.y<pos02.y )
					{
						tmpxx.transform.position = new Vector3( (pos32.x*3-pos22.x)/2, 
						                                       (pos02.y+pos01.y)/2, 
						                                       tmpxx.transform.position.z );
						can_set();
					}else if( mousePos.y<pos01.y&&mousePos.y>pos00.y)
					{
						tmpxx.transform.position = new Vector3( (pos32.x*3-pos22.x)/2, 
						                                       (pos01.y+pos00.y)/2, 
						                                       tmpxx.transform.position.z );
						can_set();
					}else if( mousePos.y<pos00.y && mousePos.y>(pos00.y-(pos01.y-pos00.y)))
					{
						tmpxx.transform.position = new Vector3( (pos32.x*3-pos22.x)/2, 
						                                       (pos00.y+pos01.y)/2-(pos01.y-pos00.y), 
						                                       tmpxx.transform.position.z );
						can_set();
					}else{
						tmpxx.transform.position = new Vector3( mousePos.x,mousePos.y,tmpxx.transform.position.z );
						if( info.Get_width()==1)
						{
							plantMove_tmp.buttom.spriteName = "red";
						}else if ( info.Get_width()==2)
						{
							plantMove_tmp.buttom.spriteName = "redx2";
						}
						isSet = false;
					}
				}else{
					tmpxx.transform.position = new Vector3( mousePos.x,mousePos.y,tmpxx.transform.position.z );
					if( info.Get_width()==1)
					{
						plantMove_tmp.buttom.spriteName = "red";
					}else if ( info.Get_width()==2)
					{
						plantMove_tmp.buttom.spriteName = "redx2";
					}
					isSet = false;
				}
			}else if( game_manager.Player.Id  == game_manager.Player.garden.get_garden_ID())
			{
				mousePos = NGUI_manager.getMousePosition();
				Vector2 coll40 = win_gardentable_my.cell40.transform.position;
				Vector2 coll50 = win_gardentable_my.cell50.transform.position;
				Vector2 coll41 = win_gardentable_my.cell41.transform.position;
				Vector2 coll42 = win_gardentable_my.cell42.transform.position;
				
				if( mousePos.x>coll40.x && mousePos.x < coll50.x )
				{
					if( mousePos.y<coll42.y&&mousePos.y>coll41.y )
					{
						tmpxx.transform.position = new Vector3( (coll40.x+coll50.x)/2, 
						                                       (coll42.y+coll41.y)/2, 
						                                       tmpxx.transform.position.z );
						can_set();
					}else if( mousePos.y<coll41.y&&mousePos.y>coll40.y)
					{
						tmpxx.transform.position = new Vector3( (coll40.x+coll50.x)/2, 
						                                       (coll41.y+coll40.y)/2, 
						                                       tmpxx.transform.position.z );
						can_set();
					}else if( mousePos.y<coll40.y && mousePos.y>(coll40.y-(coll41.y-coll40.y)))
					{
						tmpxx.transform.position = new Vector3( (coll40.x+coll50.x)/2, 
						                                       (coll41.y+coll40.y)/2-(coll41.y-coll40.y), 
						                                       tmpxx.transform.position.z );
						can_set();
					}else{
						tmpxx.transform.position = new Vector3( mousePos.x,mousePos.y,tmpxx.transform.position.z );
						if( info.Get_width()==1)
						{
							plantMove_tmp.buttom.spriteName = "red";
						}else if ( info.Get_width()==2)
						{
							plantMove_tmp.buttom.spriteName = "redx2";
						}
						isSet = false;
					}
				}
				else if( mousePos.x>coll50.x && mousePos.x < (coll50.x*2-coll40.x))
				{
					if( mousePos.y<coll42.y&&mousePos.y>coll41.y )
					{
						tmpxx.transform.position = new Vector3( (coll50.x*3-coll40.x)/2, 
						                                       (coll42.y+coll41.y)/2, 
						                                       tmpxx.transform.position.z );
						can_set();
					}else if( mousePos.y<coll41.y&&mousePos.y>coll40.y)
					{
						tmpxx.transform.position = new Vector3( (coll50.x*3-coll40.x)/2, 
						                                       (coll41.y+coll40.y)/2, 
						                                       tmpxx.transform.position.z );
						can_set();
					}else if( mousePos.y<coll40.y && mousePos.y>(coll40.y-(coll41.y-coll40.y)))
					{
						tmpxx.transform.position = new Vector3( (coll50.x*3-coll40.x)/2, 
						                                       (coll41.y+coll40.y)/2-(coll41.y-coll40.y), 
						                                       tmpxx.transform.position.z );
						can_set();
					}else{
						tmpxx.transform.position = new Vector3( mousePos.x,mousePos.y,tmpxx.transform.position.z );
						if( info.Get_width()==1)
						{
							plantMove_tmp.buttom.spriteName = "red";
						}else if ( info.Get_width()==2)
						{
							plantMove_tmp.buttom.spriteName = "redx2";
						}
						isSet = false;
					}
				}else{
					tmpxx.transform.position = new Vector3( mousePos.x,mousePos.y,tmpxx.transform.position.z );
					if( info.Get_width()==1)
					{
						plantMove_tmp.buttom.spriteName = "red";
					}else if ( info.Get_width()==2)
					{
						plantMove_tmp.buttom.spriteName = "redx2";
					}
					isSet = false;
				}
			}
		}
	}
	/// <summary>
	/// Aborts a plant drag: state -1 stops snapping until OnPress resets it, the copy is destroyed,
	/// both table windows are hidden, and the list is shown again.
	/// </summary>
	private void dragError(){
		DragState = -1;
		
		Destroy(tmpxx);
		tmpxx =null;
		if( win_gardentable_my != null)
		{
			win_gardentable_my.hideWindow();
		}
		if( win_gardentable_friend!= null)
		{
			win_gardentable_friend.hideWindow();
		}
		NGUI_manager.setWindowVisible(true,fatherWindow.gameObject);
	}

	/// <summary>
	/// Finds the first free cell for a tap placement, or returns -1. Rows are scanned from index 2
	/// down to 0, left to right, over the 6x3 cellList. Own garden uses cell numbers &gt;= 40 and
	/// friend garden uses numbers &lt; 40. As in can_set, a cell is taken when it holds a plant or
	/// its left neighbour (id-10) holds a width-2 plant; a width-2 plant also needs the cell
	/// numbered +10 to be free. A cell whose sprite is "red" counts as blocked.
	/// </summary>
	public int GetEmptyCell_ID()
	{
		// Both windows are found as siblings of the list window under the same parent; if either
		// component is missing the search returns -1.
		PVZ_window_garden win_garden  = fatherWindow.transform.parent.FindChild("PVZ_window_garden").GetComponent<PVZ_window_garden>();
		PVZ_window_gardentable_plant win_gar_plant = fatherWindow.transform.parent.FindChild("PVZ_window_gardentable_plant").GetComponent<PVZ_window_gardentable_plant>();
		
		if( win_garden == null || win_gar_plant == null )
		{
			return -1;
		}

		PVZ_window_gardentable_Cell win_cell_garden;

		if( game_manager.Player.Id  == game_manager.Player.garden.get_garden_ID())
		{
			//===========================================================garden
			for( int j = 2; j>-1 ; j--)
			for( int i = 0; i < 6;i ++)
			{

				// cellList is read as rows of six, so j*6+i is row j, column i; only entries in
				// the current garden's numbering range are checked.
				PVZ_window_gardentable_Cell now_win_cell_garden = win_gar_plant.cellList[j*6+i];
				if( now_win_cell_garden.get_cell_NO() >= 40 )
				{
					win_cell_garden = win_garden.gardenPlantPanle.getCell( now_win_cell_garden.get_cell_NO() );

					// Cell ids hold column*10 + row, so id-10 is the left neighbour in the same
					// row; for 41 that is 31, and a width-2 plant in 31 already covers 41.
					if( win_cell_garden.get_PVZ_organisms_info() == null && !( win_garden.gardenPlantPanle.getCell( now_win_cell_garden.get_cell_NO()-10 )!=null && win_garden.gardenPlantPanle.getCell( now_win_cell_garden.get_cell_NO()-10 ).get_PVZ_organisms_info() != null
					    && win_garden.gardenPlantPanle.getCell( now_win_cell_garden.get_cell_NO()-10 ).get_PVZ_organisms_info().Get_width()==2 ) )
					{
						if( info.Get_width() == 1 && info.Get_height() ==1)
						{
							// Reads the own table window that OnPress cached on press down; its
							// cell sprite must exist and must not be red.
							UISprite cellSprite = win_gardentable_my.getCell(now_win_cell_garden.get_cell_NO());
							if( cellSprite != null && cellSprite.spriteName!="red")
							{
								return now_win_cell_garden.get_cell_NO();
							}
						}else if(  info.Get_width() ==2 && info.Get_height() ==1)
						{
							UISprite cellSprite = win_gardentable_my.getCell(now_win_cell_garden.get_cell_NO());
							// The right neighbour is id+10: it must exist in the table, not be
							// red, and hold no plant in the garden panel.
							UISprite rightCellSprite = win_gardentable_my.getCell(now_win_cell_garden.get_cell_NO()+10);
							if( cellSprite != null && cellSprite.spriteName!="red" && rightCellSprite != null && rightCellSprite.spriteName!="red"
							   && win_garden.gardenPlantPanle.getCell( now_win_cell_garden.get_cell_NO()+10 ).get_PVZ_organisms_info() == null)
							{
								return now_win_cell_garden.get_cell_NO();
							}
						}
					}
				}
			}

		}else{
			//===========================================================friend
			for( int j = 2; j>-1 ; j--)
			for( int i = 0; i < 6;i ++)
			{
				
				PVZ_window_gardentable_Cell now_win_cell_garden = win_gar_plant.cellList[j*6+i];
				// Same search for the friend table, limited to cells numbered below 40.
				if( now_win_cell_garden.get_cell_NO() < 40 )
				{
					win_cell_garden = win_garden.gardenPlantPanle.getCell( now_win_cell_garden.get_cell_NO() );

					if( win_cell_garden.get_PVZ_organisms_info() == null && !( win_garden.gardenPlantPanle.getCell( now_win_cell_garden.get_cell_NO()-10 )!=null && win_garden.gardenPlantPanle.getCell( now_win_cell_garden.get_cell_NO()-10 ).get_PVZ_organisms_info() != null
					    && win_garden.gardenPlantPanle.getCell( now_win_cell_garden.get_cell_NO()-10 ).get_PVZ_organisms_info().Get_width()==2 ) )
					{
						if( info.Get_width() == 1 && info.Get_height() ==1)
						{
							UISprite cellSprite = win_gardentable_friend.getCell(now_win_cell_garden.get_cell_NO());
							if( cellSprite != null && cellSprite.spriteName!="red")
							{
								return now_win_cell_garden.get_cell_NO();
							}
						}else if(  info.Get_width() ==2 && info.Get_height() ==1)
						{
							UISprite cellSprite = win_gardentable_friend.getCell(now_win_cell_garden.get_cell_NO());
							UISprite rightCellSprite = win_gardentable_friend.getCell(now_win_cell_garden.get_cell_NO()+10);
							if( cellSprite != null && cellSprite.spriteName!="red" && rightCellSprite != null && rightCellSprite.spriteName!="red"
							   && win_garden.gardenPlantPanle.getCell( now_win_cell_garden.get_cell_NO()+10 ).get_PVZ_organisms_info() == null)
							{
								return now_win_cell_garden.get_cell_NO();
							}
						}
					}
				}
			}
		}
		// No cell passed, or the plant is neither 1x1 nor 2x1.
		return -1;
	}

	/// <summary>
	/// On press, makes sure the right table window exists. On release, places by tap if no drag
	/// happened, places at the dragged cell after a drag, or only resets an aborted or scrolling
	/// gesture.
	/// </summary>
	private void OnPress(bool isDown)
	{

		if( isDown ){
			if( game_manager.Player.Id  != game_manager.Player.garden.get_garden_ID() )
			{
				// Opened once and reused from the field, so GetEmptyCell_ID and can_set can read
				// its cells on the following release.
				if( win_gardentable_friend == null)
				{
					win_gardentable_friend = NGUI_manager.openWindow("PVZ_window_gardentable_friend" ).GetComponent<PVZ_window_gardentable_friend>();
					win_gardentable_friend.win_garden = fatherWindow.GetComponent<PVZ_window_gardenChoosePlantpanle>().win_garden;
					win_gardentable_friend.initPanle();
				}
			}else if( game_manager.Player.Id  == game_manager.Player.garden.get_garden_ID())
			{
				if( win_gardentable_my == null)
				{
					win_gardentable_my = NGUI_manager.openWindow("PVZ_window_gardentable_my" ).GetComponent<PVZ_window_gardentable_my>();
					win_gardentable_my.win_garden = fatherWindow.GetComponent<PVZ_window_gardenChoosePlantpanle>().win_garden;
					win_gardentable_my.initPanle();
				}
			}
		}
		

		// Release with no drag this gesture counts as a tap.
		if( !isDown && DragState == 0)
		{
			// At tutorial step 18 a tap skips two steps at once, matching the one step at drag
			// start plus the one on drop.
			if( game_manager.Player.newPlayer_win!=null&&game_manager.Player.newPlayer_win.STEP == 18)
			{
				game_manager.Player.newPlayer_win.MoveNextStep();
				game_manager.Player.newPlayer_win.MoveNextStep();
				game_manager.Player.newPlayer_win.refresh();
			}
			if( game_manager.Player.nowFlowerpotNum >= game_manager.Player.flowerpotNum )
			{
				game_manager.CreateYellowBanner( PVZ_XML_manager.getLanguageByName("@IOS_233") );
				return;
			}

			if( game_manager.Player.Id  == game_manager.Player.garden.get_garden_ID())
			{
				// GetEmptyCell_ID runs again for x, y and putInPosition; each call rescans, and
				// the results match because nothing changes in between.
				if( GetEmptyCell_ID() == -1 )
				{
					return;
				}
				int x, y;
				// The id splits as column and row: 41 gives x = 4 and y = 1.
				x = GetEmptyCell_ID()/10;
				y = GetEmptyCell_ID()%10;
				string path = PVZ_networkManager.ServerPath
					+ "/pvz/index.php/amf/api?m=garden&a=add&gid="+game_manager.Player.garden.get_garden_ID()+"&oid="
						+info.Get_id()+"&x="+x+"&y="+y
						+"&pvz_ios_cookie="+PVZ_networkManager.PVZ_Cookie;
				// LastAddPosition and, below, the garden window's putInPosition record the target
				// cell.
				PVZ_garden_manager.LastAddPosition = new Vector2( x , y );
				PVZ_networkManager.setFullScreentLoading(false);
				// The node list is cleared before the single add_garden node is added, so only
				// this request runs when the list begins.
				PVZ_networkManager.CleanNetNodeList();
				PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode
				                                    (fatherWindow, "add_garden", 404,
				                                     path));
				PVZ_networkManager.beginNetNodeList();
				fatherWindow.transform.parent.FindChild("PVZ_window_garden").GetComponent<PVZ_window_garden>().putInPosition = GetEmptyCell_ID();
				win_gardentable_my.hideWindow();
				// Only the own-garden tap checks the task arrow again here.
				CheckTask();
			}else{
				if( GetEmptyCell_ID() == -1 )
				{
					return;
				}
				int x, y;
				x = GetEmptyCell_ID()/10;
				y = GetEmptyCell_ID()%10;
				string path = PVZ_networkManager.ServerPath
					+ "/pvz/index.php/amf/api?m=garden&a=add&gid="+game_manager.Player.garden.get_garden_ID()+"&oid="
						+info.Get_id()+"&x="+x+"&y="+y
						+"&pvz_ios_cookie="+PVZ_networkManager.PVZ_Cookie;
				PVZ_garden_manager.LastAddPosition = new Vector2( x , y );
				PVZ_networkManager.setFullScreentLoading(false);
				PVZ_networkManager.CleanNetNodeList();
				PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode
				                                    (fatherWindow, "add_garden", 404,
				                                     path));
				PVZ_networkManager.beginNetNodeList();
				fatherWindow.transform.parent.FindChild("PVZ_window_garden").GetComponent<PVZ_window_garden>().putInPosition = GetEmptyCell_ID();
				win_gardentable_friend.hideWindow();
			}
			return;
		}else
		if( !isDown&&tmpxx != null)
		{
			if( game_manager.Player.newPlayer_win!=null&&game_manager.Player.newPlayer_win.STEP == 19)
			{
				game_manager.Player.newPlayer_win.MoveNextStep();
				game_manager.Player.newPlayer_win.refresh();
				Debug.LogError("game_manager.Player.newPlayer_win.STEP"+game_manager.Player.newPlayer_win.STEP);
			}
			
			
			// Reset before any early return, so the next press starts at state 0.
			DragState = 0;
			int plantID = info.Get_id();

			// The copy is destroyed in every drop outcome; the field keeps the reference, which
			// Unity then compares as null.
			Destroy(tmpxx);
			// The pot limit, as on a tap: if the current count is at or above the maximum, a
			// banner is shown and nothing is sent.
			if( game_manager.Player.nowFlowerpotNum >= game_manager.Player.flowerpotNum )
			{
				game_manager.CreateYellowBanner(  PVZ_XML_manager.getLanguageByName("@IOS_233") );
	            NGUI_manager.setWindowVisible(true,fatherWindow.gameObject);
				if( win_gardentable_friend!=null)
				{
					win_gardentable_friend.hideWindow();
				}else{
					win_gardentable_my.hideWindow();
				}
				return;
			}


			// The own window is tested first; the cell comes from the table window's current cell,
			// not from a new search.
			if( win_gardentable_my != null)
			{
				// A cell id of 888 or a false isSet means the last snap was not accepted, so the
				// drop only hides the table and shows the list again.
				if( win_gardentable_my.getCell_ID() == 888 || !isSet )
				{
					win_gardentable_my.hideWindow();
					NGUI_manager.setWindowVisible(true,fatherWindow.gameObject);
					return;
				}
				int x, y;
				x = win_gardentable_my.getCell_ID()/10;
				y = win_gardentable_my.getCell_ID()%10;
				string path = PVZ_networkManager.ServerPath
					+ "/pvz/index.php/amf/api?m=garden&a=add&gid="+game_manager.Player.garden.get_garden_ID()+"&oid="
						+plantID+"&x="+x+"&y="+y
						+"&pvz_ios_cookie="+PVZ_networkManager.PVZ_Cookie;
				PVZ_garden_manager.LastAddPosition = new Vector2( x , y );
				PVZ_networkManager.setFullScreentLoading(false);
				PVZ_networkManager.CleanNetNodeList();
				PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode
				                                    (fatherWindow, "add_garden", 404,
				                                     path));
				PVZ_networkManager.beginNetNodeList();
				// father_win was set by OnDrag when this drag began.
				father_win.win_garden.putInPosition = win_gardentable_my.getCell_ID();
				win_gardentable_my.hideWindow();
			}else if( win_gardentable_friend != null)
			{
				if( win_gardentable_friend.getCell_ID() == 888 || !isSet )
				{
					win_gardentable_friend.hideWindow();
					NGUI_manager.setWindowVisible(true,fatherWindow.gameObject);
					return;
				}
				int x, y;
				x = win_gardentable_friend.getCell_ID()/10;
				y = win_gardentable_friend.getCell_ID()%10;
				string path = PVZ_networkManager.ServerPath
					+ "/pvz/index.php/amf/api?m=garden&a=add&gid="+game_manager.Player.garden.get_garden_ID()+"&oid="
						+plantID+"&x="+x+"&y="+y
						+"&pvz_ios_cookie="+PVZ_networkManager.PVZ_Cookie;
				PVZ_garden_manager.LastAddPosition = new Vector2( x , y );
				PVZ_networkManager.setFullScreentLoading(false);
				PVZ_networkManager.CleanNetNodeList();
				PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode
				                                    (fatherWindow, "add_garden", 404,
				                                     path));
				PVZ_networkManager.beginNetNodeList();
				father_win.win_garden.putInPosition = win_gardentable_friend.getCell_ID();
				win_gardentable_friend.hideWindow();
			}
			
			// Turns list scrolling back on after a sent drop; the early returns skip this, but
			// OnDrag turns it on at its next event.
			gameObject.GetComponent<UIDragPanelContents>().enabled = true;
		}

		// Runs on both press and release, so a scrolled or aborted gesture goes back to state 0.
		if(DragState == -1)
		{
			DragState = 0;
		}
		
	}
	
	private void OnDrop(GameObject drag) {

	}

	public void reSideHpBar()
	{
		if( HpBar != null && game_manager.screenScaleX != 1 )
		{
		}
	}

	/// <summary>
	/// Tests the table's current cell against the plant's size and the garden's plants, colours the
	/// copy's base, and sets isSet only if every test passes. A cell id of 888 returns early with
	/// isSet false and the sprite unchanged.
	/// </summary>
	private void can_set()
	{
		isSet = false;
		if( info.Get_width()==1 && info.Get_height() ==1)
		{
			if ( win_gardentable_my != null ) {
				if ( win_gardentable_my.getCell_ID() == 888 ) {
					return;
				}
				// Blocked if the left neighbour (id-10) holds a width-2 plant that spills into
				// this cell, or if this cell already has a plant.
				if( (father_win.win_garden.gardenPlantPanle.getCell( win_gardentable_my.getCell_ID()-10 )!=null && father_win.win_garden.gardenPlantPanle.getCell( win_gardentable_my.getCell_ID()-10 ).get_PVZ_organisms_info() != null
				    && father_win.win_garden.gardenPlantPanle.getCell( win_gardentable_my.getCell_ID()-10 ).get_PVZ_organisms_info().Get_width()==2 )
				   || father_win.win_garden.gardenPlantPanle.getCell( win_gardentable_my.getCell_ID() ).get_PVZ_organisms_info() != null )
				{
					plantMove_tmp.buttom.spriteName = "red";
					return;
				}
			}
			if ( win_gardentable_friend != null ) {
				if ( win_gardentable_friend.getCell_ID() == 888 ) {
					return;
				}
				// Friend cells are turned into an unlock index with four cells per row: cell 21
				// gives x 2, y 1 and index 6, so get_am() must be at least 7.
				int x = win_gardentable_friend.getCell_ID()/10;
				int y = win_gardentable_friend.getCell_ID()%10;
				int index = y*4+x;
				int now_am = game_manager.Player.garden.get_am();
				if( now_am-1 < index )
				{
					plantMove_tmp.buttom.spriteName = "red";
					return;
				}
				if( (father_win.win_garden.gardenPlantPanle.getCell( win_gardentable_friend.getCell_ID()-10 )!=null && father_win.win_garden.gardenPlantPanle.getCell( win_gardentable_friend.getCell_ID()-10 ).get_PVZ_organisms_info() != null
				    && father_win.win_garden.gardenPlantPanle.getCell( win_gardentable_friend.getCell_ID()-10 ).get_PVZ_organisms_info().Get_width()==2 )
				   || father_win.win_garden.gardenPlantPanle.getCell( win_gardentable_friend.getCell_ID() ).get_PVZ_organisms_info() != null )
				{
					plantMove_tmp.buttom.spriteName = "red";
					return;
				}
			}
		}else if( info.Get_width()==2 && info.Get_height() ==1)
		{
			if ( win_gardentable_my != null) 
			{
				if ( win_gardentable_my.getCell_ID() == 888 ) {
					return;
				}
				// A width-2 plant also needs its right neighbour (id+10) to be free.
				if ( (father_win.win_garden.gardenPlantPanle.getCell( win_gardentable_my.getCell_ID()-10 )!=null && father_win.win_garden.gardenPlantPanle.getCell( win_gardentable_my.getCell_ID()-10 ).get_PVZ_organisms_info() != null
				    && father_win.win_garden.gardenPlantPanle.getCell( win_gardentable_my.getCell_ID()-10 ).get_PVZ_organisms_info().Get_width()==2 ) 
				   || father_win.win_garden.gardenPlantPanle.getCell( win_gardentable_my.getCell_ID() ).get_PVZ_organisms_info() != null
				   ||
				   (father_win.win_garden.gardenPlantPanle.getCell( win_gardentable_my.getCell_ID()+10 )!=null && father_win.win_garden.gardenPlantPanle.getCell( win_gardentable_my.getCell_ID()+10 ).get_PVZ_organisms_info() != null ) )
				{
					plantMove_tmp.buttom.spriteName = "redx2";
					return;
				}
				// Column 5 is the last own column, so a width-2 plant starting there would reach
				// past the grid.
				if ( win_gardentable_my.getCell_ID() == 50 || win_gardentable_my.getCell_ID() == 51 ||win_gardentable_my.getCell_ID() == 52 ) {
					plantMove_tmp.buttom.spriteName = "redx2";
					return;
				}
			}else{

				// Only the friend window is used here, as the else of the own-window test.
				if ( win_gardentable_friend.getCell_ID() == 888 ) {
					return;
				}
				int x = win_gardentable_friend.getCell_ID()/10;
				int y = win_gardentable_friend.getCell_ID()%10;
				int index = y*4+x;
				int now_am = game_manager.Player.garden.get_am();
				// A width-2 plant also needs the next index (index+1) unlocked, so get_am() must be
				// at least index+2.
				if( now_am-1 < index + 1 )
				{
					plantMove_tmp.buttom.spriteName = "redx2";
					return;
				}
				if ( (father_win.win_garden.gardenPlantPanle.getCell( win_gardentable_friend.getCell_ID()-10 )!=null && father_win.win_garden.gardenPlantPanle.getCell( win_gardentable_friend.getCell_ID()-10 ).get_PVZ_organisms_info() != null
				    && father_win.win_garden.gardenPlantPanle.getCell( win_gardentable_friend.getCell_ID()-10 ).get_PVZ_organisms_info().Get_width()==2 ) 
				   || father_win.win_garden.gardenPlantPanle.getCell( win_gardentable_friend.getCell_ID() ).get_PVZ_organisms_info() != null
				   ||
				   (father_win.win_garden.gardenPlantPanle.getCell( win_gardentable_friend.getCell_ID()+10 )!=null && father_win.win_garden.gardenPlantPanle.getCell( win_gardentable_friend.getCell_ID()+10 ).get_PVZ_organisms_info() != null ) )
				{
					plantMove_tmp.buttom.spriteName = "redx2";
					return;
				}
				// Column 3 is the last friend column, so the same rule applies there.
				if ( win_gardentable_friend.getCell_ID() == 30 || win_gardentable_friend.getCell_ID() == 31 || win_gardentable_friend.getCell_ID() == 32 ) {
					plantMove_tmp.buttom.spriteName = "redx2";
					return;
				}
 			}
		}
		// Reached only when no test failed; a plant that is neither 1x1 nor 2x1 skips every test
		// and still ends with isSet true.
		if( info.Get_width()==1)
		{
			plantMove_tmp.buttom.spriteName = "green";
		}else if ( info.Get_width()==2)
		{
			plantMove_tmp.buttom.spriteName = "greenx2";
		}
		isSet = true;
	}
}
