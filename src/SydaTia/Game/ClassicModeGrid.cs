/*
 * Runs one board of the classic tap-to-clear mode on a grid of columns where even columns sit half
 * a cell higher, so each tile touches six neighbours. A tap in the idle state flood-fills the
 * connected tiles of the tapped type, removes them when the group is big enough, schedules their
 * effects and score, and packs the remaining tiles down their columns. Entering the dropping state
 * starts a routine that moves the tiles, closes up empty columns and then looks for any remaining
 * group. That group becomes the idle tip, and when none is left the level ends and the board is
 * cleared. All steps share m_ClassicGridItemArray and the per-tile isMatched and isChecked flags,
 * which the flood fills set and other steps clear.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;
using SydaTia.Game;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game {
	public class ClassicModeGrid : GridBase {
		/// <summary>
		/// 最少几个格子才能消除
		/// </summary>
		private int m_MinMatchCount = 2;								

		/// <summary>
		/// Score for the next cleared tile of the current tap. It is reset to m_StartScore on each
		/// tap and raised by m_DeltaScore inside each delayed clear callback, so the k-th tile of a
		/// group pays 5 + 10k: a group of three pays 5, 15 and 25, 45 in all.
		/// </summary>
		private int m_Score;
		/// <summary>
		/// Speed handed to PrepareMoveTarget for both column drops and column shifts.
		/// </summary>
		private float m_DropSpeed = 8f;
		private float m_DropDelay = 0.2f;
		/// <summary>
		/// Cell size in world units scales with sizeRate. With sizeRate 1, a tile resting in even
		/// column 2, row 3 sits at x = 1.2 + initX, y = (3 + 0.5) * 0.7 = 2.45.
		/// </summary>
		private float m_CellWidth => 0.6f * sizeRate;
		private float m_CellHeight => 0.7f * sizeRate;

		private int m_StartScore = 5;
		private int m_DeltaScore = 10;
		
		/// <summary>
		/// Time of the last accepted tap. Zero means no tap since Reset, so Update never shows the
		/// tip before the first tap.
		/// </summary>
		private float m_LastTapTime;
		/// <summary>
		/// Seconds without a tap before the tip is shown.
		/// </summary>
		private float m_TipTapInterval = 5f;
		/// <summary>
		/// Set once a tip is shown so Update shows it only once per quiet period; an accepted tap
		/// clears it.
		/// </summary>
		private bool m_IsShowingTip;

		/// <summary>
		/// Tiles removed by the current tap. It doubles as the stagger index for their clear
		/// callbacks and sets the drop delay.
		/// </summary>
		private int m_ClearGridItemCount;

		/// <summary>
		/// Group stored by the last CheckAvailable scan. A scan that finds nothing leaves its last,
		/// too-small list here, which is why ShowTapTip checks the size again.
		/// </summary>
		private List<ClassicGridItem> m_TipItemList;

		/// <summary>
		/// Tiles by [column, row]; null marks an empty cell. It is created on the first spawn and
		/// reused afterwards.
		/// </summary>
		private ClassicGridItem[,] m_ClassicGridItemArray;
		private bool m_IsLevelCompleteSpineAnimShowed;

		private ClassicModeGamePanel m_GamePanel;
		/// <summary>
		/// Set by OnLevelFinish. It blocks taps and keeps the drop routine from returning to IDLE;
		/// Reset clears it.
		/// </summary>
		private bool m_IsLevelFinished;

		/// <summary>
		/// Wait before tiles start falling, 0.1 s per cleared tile. Six cleared tiles wait 0.6 s,
		/// while their kill callbacks, 0.08 s apart, end at 0.4 s.
		/// </summary>
		private float m_DropDelayTime;
		/// <summary>
		/// Counts clears of two or more tiles toward BonusMgr's classicModeBonusInterval.
		/// </summary>
		private int m_ClearCount;
		
		/// <summary>
		/// Spawned tiles start this many units above their cell, and FallRowCor moves them down by
		/// the same amount.
		/// </summary>
		private int m_InitDeltaY = 10;
		

		/// <summary>
		/// Scale applied to spawned tiles and to the cell width and height.
		/// </summary>
		public float sizeRate = 1;
		/// <summary>
		/// World x of column 0.
		/// </summary>
		public float initX;

		public ClassicModeGrid(int width, int height, IMatchChecker matchChecker) : base (width, height, matchChecker) {
		}

		/// <summary>
		/// Registers one pool per tile type, keyed by the type name that SpawnItems allocates by.
		/// </summary>
		protected override void Init() {
			base.Init();
			InitPool();
			m_GamePanel = UnityEngine.Object.FindObjectOfType<ClassicModeGamePanel>();
		}

		/// <summary>
		/// Removes any tiles on the board and starts the spawn sequence on the manager's coroutine
		/// host. Unlike Reset, it leaves the finished flag, tap time and tip list as they are.
		/// </summary>
		public void Start() {
			RecycleAllItems();
			TMonoSingleton<ClassicModeMgr>.S.Mono().StartCoroutine(SpawnItemCor());
		}

		public void Reset() {
			m_IsLevelFinished = false;
			m_LastTapTime = 0;
			m_TipItemList = null;
			RecycleAllItems();
			TMonoSingleton<ClassicModeMgr>.S.Mono().StartCoroutine(SpawnItemCor());
		}

		/// <summary>
		/// A ray with zero direction returns the 2D collider under the point. Taps count only in
		/// IDLE, so a tap during a drop, during the spawn delay or after the level ended does
		/// nothing.
		/// </summary>
		public void OnTapped(Vector3 screenPos) {
			var hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(screenPos), Vector2.zero);
			if (hit.transform != null) {
				var item = hit.transform.GetComponent<ClassicGridItem>();
				if (item != null) {
					Log.i("Class mode item obj clicked");
					if (m_State == State.IDLE) {
						m_LastTapTime = Time.time;
						m_IsShowingTip = false;
						OnTapGridItem(item);
					}
				}
			}
		}

		/// <summary>
		/// Clears the bonus flag of the tile whose transform matches, so ShowBonusItem may choose
		/// that tile again.
		/// </summary>
		public void OnBonusItemClicked(Transform go) {
			for (var i = 0; i < m_GridWidth; i++) {
				for (var j = 0; j < m_GridHeight; j++) {
					var classicItem = m_ClassicGridItemArray[i, j];
					if (classicItem != null && classicItem.transform == go) {
						classicItem.isContainBonus = false;
					}
				}
			}
		}

		/// <summary>
		/// A tap at 12 s shows the tip just after 17 s, and only once until the next tap.
		/// </summary>
		public void Update() {
			if (m_LastTapTime != 0 && Time.time - m_LastTapTime > m_TipTapInterval && !m_IsShowingTip) {
				m_IsShowingTip = true;
				ShowTapTip();
			}
		}

		/// <summary>
		/// Only while IDLE, re-rolls every tile to a type from 1 to 5, since Random.Range excludes
		/// its upper int bound, and swaps in the matching sprite.
		/// </summary>
		public void Refresh() {
			if (m_State != State.IDLE) {
				return;
			}
			for (var i = 0; i < m_GridWidth; i++) {
				for (var j = 0; j < m_GridHeight; j++) {
					var item = m_ClassicGridItemArray[i, j];
					if (item != null) {
						var type = (GridItemType)UnityEngine.Random.Range(1, 6);
						var sprite = GetGridItemSprite(type);
						item.ChangeType(type, sprite);
					}
				}
			}
		}

		/// <summary>
		/// Entering DROPPING starts StartDroppingNodesRoutine. The early return for an unchanged
		/// state keeps a second request from starting a second routine while one runs.
		/// </summary>
		private void SetState(State state) {
			if (m_State == state) {
				return;
			}
			if (state == State.DROPPING) {
				if (m_State != state) {
					TMonoSingleton<ClassicModeMgr>.S.Mono().StartCoroutine(StartDroppingNodesRoutine());
					m_State = state;
				}
			} else {
				m_State = state;
			}
		}

		
	    /// <summary>
	    /// Waits m_DropDelayTime, starts every tile toward its prepared target and waits for the
	    /// slowest one. It then shifts columns left over empty ones and waits that long while the
	    /// gear turns. CheckAvailable then either stores the next tip or ends the level.
	    /// </summary>
	    IEnumerator StartDroppingNodesRoutine() {
	        yield return new WaitForSeconds (m_DropDelayTime);
	        float maxMoveDuration = 0;
	        for (int i = 0; i < m_GridWidth; i++) {
	            for (int j = 0; j < m_GridHeight; j++) {
	                var node = m_ClassicGridItemArray[i, j];
	                if (node != null) {
	                    node.StartMoveToTarget();
	                    // Clearing both flags here readies every remaining tile for the next Match
	                    // and the next scan.
	                    node.isChecked = false;
	                    node.isMatched = false;
	                    if (node.MoveDuration > maxMoveDuration) {
	                        maxMoveDuration = node.MoveDuration;
	                    }
	                }
	            }
	        }
	        yield return new WaitForSeconds (maxMoveDuration);
	        // MoveColumnIfNeed returns -1 when no column is empty, so the gear turn and the extra
	        // wait happen only after a shift.
	        var time = MoveColumnIfNeed();
			if (time > 0) {
				TMonoSingleton<ClassicModeMgr>.S.RotateGear(time);
				yield return new WaitForSeconds(time);
			}
	        CheckAvailable();
	        // A finished level has moved to INIT and stays there until the next level is dealt.
	        if (!m_IsLevelFinished) {
	            SetState(State.IDLE);
	        }
	    }

		/// <summary>
		/// 检测是否可以消除格子
		/// </summary>
		/// <returns></returns>
		private bool CanClear() {
			var result = false;
			for (var i = 0; i < m_GridWidth; i++) {
				for (var j = 0; j < m_GridHeight; j++) {
					var node = m_ClassicGridItemArray[i, j];
					if (node != null) {
						node.isChecked = false;
					}
				}
			}
			for (var i = 0; i < m_GridWidth; i++) {
				for (var j = 0; j < m_GridHeight; j++) {
					var node = m_ClassicGridItemArray[i, j];
					if (node != null) {
						var matchItemList = Check(i, j, node.itemType);
						if (matchItemList.Count >= m_MinMatchCount) {
							result = true;
							break;
						}
					}
				}
			}
			return result;
		}
		
		private void CheckAvailable() {
			// Resets isChecked so the scan starts fresh. Because Check marks every tile it visits,
			// each group is collected once, from its first cell in column-then-row order, and
			// later starts inside it return empty lists.
			for (var i = 0; i < m_GridWidth; i++) {
				for (var j = 0; j < m_GridHeight; j++) {
					var node = m_ClassicGridItemArray[i, j];
					if (node != null) {
						node.isChecked = false;
					}
				}
			}
			for (var i = 0; i < m_GridWidth; i++) {
				for (var j = 0; j < m_GridHeight; j++) {
					var node = m_ClassicGridItemArray[i, j];
					if (node != null) {
						// Stops at the first group of at least m_MinMatchCount and keeps it as the
						// tip. Reaching the end of both loops means no move is left.
						m_TipItemList = Check(i, j, node.itemType);
						if (m_TipItemList.Count >= m_MinMatchCount) {
							return;
						}
					}
				}
			}
			OnLevelFinish();
		}

		/// <summary>
		/// Picks the last group found that is strictly larger than m_MinMatchCount, else the first
		/// group of m_MinMatchCount, and returns the position of its first tile.
		/// </summary>
		private Vector3 GetGuideTipItemPos() {
			// Same fresh-scan reset as CheckAvailable, so each group is measured exactly once.
			for (var i = 0; i < m_GridWidth; i++) {
				for (var j = 0; j < m_GridHeight; j++) {
					var node = m_ClassicGridItemArray[i, j];
					if (node != null) {
						node.isChecked = false;
					}
				}
			}
			var list = new List<ClassicGridItem>();
			for (var i = 0; i < m_GridWidth; i++) {
				for (var j = 0; j < m_GridHeight; j++) {
					var node = m_ClassicGridItemArray[i, j];
					if (node != null) {
						var matchItemList = Check(i, j, node.itemType);
						// A kept list shorter than the minimum means no qualifying group has been
						// kept yet.
						if (matchItemList.Count > m_MinMatchCount || (list.Count < m_MinMatchCount && matchItemList.Count >= m_MinMatchCount)) {
							list = matchItemList;
						}
					}
				}
			}
			return list[0].transform.position;
		}
		
		/// <summary>
		/// Collects the connected tiles of one type from a cell and marks each with isChecked so it
		/// is counted once. It returns null for a cell outside the grid and an empty list for an
		/// empty, already checked or differently typed cell. An even column at row y touches rows y
		/// and y+1 of its side columns, and an odd column touches rows y-1 and y, matching the
		/// half-cell lift of even columns.
		/// </summary>
		protected List<ClassicGridItem> Check(int posX, int posY, GridItemType type) {
			if (posX < 0 || posY < 0 || posX >= m_GridWidth || posY >= m_GridHeight) {
				return null;
			}
			var list = new List<ClassicGridItem>();
			var node = m_ClassicGridItemArray[posX, posY];
			if (node != null && !node.isChecked && node.itemType == type) {
				node.isChecked = true;
				list.Add(node);
				List<ClassicGridItem> neighbourMatches = null;
				if (posX % 2 == 0) {
					neighbourMatches = Check(posX - 1, posY + 1, type);
					if (neighbourMatches != null) {
						list.AddRange(neighbourMatches);
					}
					neighbourMatches = Check(posX - 1, posY, type);
					if (neighbourMatches != null) {
						list.AddRange(neighbourMatches);
					}
					neighbourMatches = Check(posX + 1, posY + 1, type);
					if (neighbourMatches != null) {
						list.AddRange(neighbourMatches);
					}
					neighbourMatches = Check(posX + 1, posY, type);
					if (neighbourMatches != null) {
						list.AddRange(neighbourMatches);
					}
					neighbourMatches = Check(posX, posY - 1, type);
					if (neighbourMatches != null) {
						list.AddRange(neighbourMatches);
					}
					neighbourMatches = Check(posX, posY + 1, type);
					if (neighbourMatches != null) {
						list.AddRange(neighbourMatches);
					}
				} else {
					neighbourMatches = Check(posX - 1, posY, type);
					if (neighbourMatches != null) {
						list.AddRange(neighbourMatches);
					}
					neighbourMatches = Check(posX - 1, posY - 1, type);
					if (neighbourMatches != null) {
						list.AddRange(neighbourMatches);
					}
					neighbourMatches = Check(posX + 1, posY, type);
					if (neighbourMatches != null) {
						list.AddRange(neighbourMatches);
					}
					neighbourMatches = Check(posX + 1, posY - 1, type);
					if (neighbourMatches != null) {
						list.AddRange(neighbourMatches);
					}
					neighbourMatches = Check(posX, posY - 1, type);
					if (neighbourMatches != null) {
						list.AddRange(neighbourMatches);
					}
					neighbourMatches = Check(posX, posY + 1, type);
					if (neighbourMatches != null) {
						list.AddRange(neighbourMatches);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Plays the tip effect on each tile of the stored group.
		/// </summary>
		private void ShowTapTip() {
			if (m_TipItemList != null && m_TipItemList.Count >= m_MinMatchCount) {
				for (var i = 0; i < m_TipItemList.Count; i++) {
					m_TipItemList[i].ShowTipEffect();
				}
			}
		}

		/// <summary>
		/// Moves each column left by the number of empty columns before it. With columns 1 and 3
		/// empty, column 2 goes to 1 and column 4 to 2. Working left to right means each target
		/// column has already been emptied or was blank. Returns the longest move duration, or -1
		/// when nothing moved.
		/// </summary>
		private float MoveColumnIfNeed() {
			float longestDuration = -1;
			var blankColumnList = new List<int>();
			for (var i = 0; i < m_GridWidth; i++) {
				var isColumnEmpty = true;
				for (var j = 0; j < m_GridHeight; j++) {
					var node = m_ClassicGridItemArray[i, j];
					if (node != null) {
						isColumnEmpty = false;
						break;
					}
				}
				if (isColumnEmpty) {
					blankColumnList.Add(i);
				}
			}
			if (blankColumnList.Count > 0) {
				for (var i = 0; i < m_GridWidth; i++) {
					var newColumn = i;
					for (var j = 0; j < blankColumnList.Count; j++) {
						if(blankColumnList[j] < i)
							newColumn--;
					}
					if (newColumn != i) {
						for (var j = 0; j < m_GridHeight; j++) {
							var node = m_ClassicGridItemArray[i, j];
							if (node != null) {
								var targetPosX = newColumn;
								var targetPosY = j;
								node.posX = targetPosX;
								node.posY = targetPosY;
								// Parity comes from the new column, so a tile whose column changes
								// parity also moves half a cell up or down.
								if (node.posX % 2 == 0) {
									node.PrepareMoveTarget(new Vector2(targetPosX * m_CellWidth + initX, (targetPosY + 0.5f) * m_CellHeight), m_DropSpeed, true);
								}
								else {
									node.PrepareMoveTarget(new Vector2(targetPosX * m_CellWidth + initX, targetPosY * m_CellHeight), m_DropSpeed, true);
								}
								// posX and posY were updated above, so each tile's stored position
								// keeps matching its array index.
								m_ClassicGridItemArray[targetPosX, targetPosY] = node;
								m_ClassicGridItemArray[i, j] = null;
								node.StartMoveToTarget();
								if (node.MoveDuration > longestDuration) {
									longestDuration = node.MoveDuration;
								}
							}
						}
					}
				}
			}
			return longestDuration;
		}

		/// <summary>
		/// Returns the sprite of the first of the first five prefabs whose type matches, or null if
		/// none does.
		/// </summary>
		private Sprite GetGridItemSprite(GridItemType type) {
			for (var i = 1; i <= 5; i++) {
				var go = TMonoSingleton<ClassicModeMgr>.S.GetItemPrefabList()[i - 1];
				if (go.GetComponent<ClassicGridItem>().itemType == type) {
					return go.GetComponent<SpriteRenderer>().sprite;
				}
			}
			return null;
		}

		private void InitPool() {
			for (var i = 1; i <= 5; i++) {
				var go = TMonoSingleton<ClassicModeMgr>.S.GetItemPrefabList()[i - 1];
				var type = go.GetComponent<ClassicGridItem>().itemType;
				TMonoSingleton<GameObjectPoolMgr>.S.AddPool(type.ToString(), go, 100, 100);
			}
		}

		private void ClearPool() {
			for (var i = 1; i <= 5; i++) {
				var go = TMonoSingleton<ClassicModeMgr>.S.GetItemPrefabList()[i - 1];
				var type = go.GetComponent<ClassicGridItem>().itemType;
				TMonoSingleton<GameObjectPoolMgr>.S.RemovePool(type.ToString(), true);
			}
		}

		/// <summary>
		/// Kills every tile with Kill(false) and empties its cell. Before the first spawn the array
		/// is null and there is nothing to do.
		/// </summary>
		private void RecycleAllItems() {
			if (m_ClassicGridItemArray == null) {
				return;
			}
			for (var i = 0; i < m_GridWidth; i++) {
				for (var j = 0; j < m_GridHeight; j++) {
					var node = m_ClassicGridItemArray[i, j];
					if (node != null) {
						node.Kill(false);
						m_ClassicGridItemArray[i, j] = null;
					}
				}
			}
		}

		/// <summary>
		/// Fills every cell with a pooled tile of random type, from 1 to the prefab count, placed
		/// m_InitDeltaY above its resting spot. FallRowCor later brings it down.
		/// </summary>
		private void SpawnItems() {
			if (m_ClassicGridItemArray == null) {
				m_ClassicGridItemArray = new ClassicGridItem[m_GridWidth, m_GridHeight];
			}
			var index = 0;
			for (var i = 0; i < m_GridWidth; i++) {
				for (var j = 0; j < m_GridHeight; j++) {
					var type = (GridItemType)UnityEngine.Random.Range(1, TMonoSingleton<ClassicModeMgr>.S.GetItemPrefabList().Count + 1);
					var go = TMonoSingleton<GameObjectPoolMgr>.S.Allocate(type.ToString());
					if (go == null) {
						go = TMonoSingleton<GameObjectPoolMgr>.S.Allocate(type.ToString());
					}
					go.transform.localScale = Vector3.one * sizeRate;
					go.transform.parent = TMonoSingleton<ClassicModeMgr>.S.transform;
					// Even columns are lifted half a cell, which the neighbour rules in Check and
					// Match depend on.
					if (i % 2 == 0) {
						go.transform.position = new Vector3(i * m_CellWidth + initX, (j + 0.5f) * m_CellHeight + m_InitDeltaY, 0);
					}
					else {
						go.transform.position = new Vector3(i * m_CellWidth + initX, j * m_CellHeight + m_InitDeltaY, 0);
					}
					var item = go.GetComponent<ClassicGridItem>();
					item.Init();
					item.posX = i;
					item.posY = j;
					m_ClassicGridItemArray[i, j] = item;
					index++;
				}
			}
		}

		/// <summary>
		/// Waits, shows the gear, spawns, then starts one falling row every 0.01 s. IDLE is set
		/// once the last row has started, not when it lands, so taps are accepted while tiles still
		/// fall. The clear guide follows 0.5 s later.
		/// </summary>
		private IEnumerator SpawnItemCor() {
			yield return new WaitForSeconds(0.4f);
			TMonoSingleton<ClassicModeMgr>.S.ShowGear(true);
			yield return new WaitForSeconds(0.1f);
			SpawnItems();
			yield return new WaitForSeconds(0.1f);
			for (var i = 0; i < m_GridHeight; i++) {
				TMonoSingleton<ClassicModeMgr>.S.Mono().StartCoroutine(FallRowCor(i));
				yield return new WaitForSeconds(0.01f);
			}
			SetState(State.IDLE);
			yield return new WaitForSeconds(0.5f);
			// The guide points at a group bigger than the minimum where there is one.
			if (!TMonoSingleton<GuideMgr>.S.IsGuideFinish((int) GuideID.ClassicModeClear)) {
				var pos = GetGuideTipItemPos();
				TSingleton<EventSystem>.S.Send(EventID.OnStartClassicModeClearGuide, pos);
			}
		}

		/// <summary>
		/// The argument is a row, and j walks the columns. Each tile tweens down by m_InitDeltaY
		/// over 0.2 s and calls Idle when done, giving a diagonal cascade.
		/// </summary>
		private IEnumerator FallRowCor(int i) {
			for (var j = 0; j < m_GridWidth; j++) {
				var item = m_ClassicGridItemArray[j, i];
				if (item != null) {
					var seq = item.transform.DOMoveY(-m_InitDeltaY, 0.2f).SetRelative();
					seq.OnComplete(() => {
						item.Idle();
					});
				}
				yield return new WaitForSeconds(0.01f);
			}
		}

		private void OnTapGridItem(ClassicGridItem gridItem) {
			// After the level ends no tap is handled, even by the change prop.
			if (m_IsLevelFinished) {
				return;
			}
			if (gridItem != null) {
				TSingleton<EventSystem>.S.Send(EventID.OnStarItemClick);
				// With the change prop active, the tap goes to that prop's handler and no tiles
				// are cleared.
				if (TMonoSingleton<ClassicModeMgr>.S.IsUsingClickToChangeProp) {
					TSingleton<EventSystem>.S.Send(EventID.OnChangePropItemTapped, gridItem.transform.position, gridItem);
					return;
				}
				if (m_GamePanel == null) {
					m_GamePanel = UnityEngine.Object.FindObjectOfType<ClassicModeGamePanel>();
				}
				if (!TMonoSingleton<ClassicModeMgr>.S.IsUsingClickToChangeProp && m_GamePanel != null && !m_GamePanel.IsSelectGridClosed()) {
					return;
				}
				
				m_ClearGridItemCount = 0;
				m_Score = m_StartScore;
				// Match marks isMatched on the whole group. The flags stay set until the drop
				// routine clears them after a success or the else branch below clears them after a
				// failure.
				var matchList = Match(gridItem.posX, gridItem.posY, gridItem.itemType);
				var minMatchCount = m_MinMatchCount;
				// The clear prop lowers the minimum to one, so any single tile clears, and the
				// prop is used up on this tap.
				if (TMonoSingleton<ClassicModeMgr>.S.IsUsingClickClearProp) {
					minMatchCount = 1;
					TMonoSingleton<ClassicModeMgr>.S.IsUsingClickClearProp = false;
				}
				if (matchList.Count >= minMatchCount) {
					// Scans each column bottom-up. dropNum counts removed tiles below, and each
					// remaining tile moves down by that many. With rows 1 and 3 matched, row 0
					// stays, row 2 goes to 1 and row 4 to 2.
					for (var i = 0; i < m_GridWidth; i++) {
						var dropNum = 0;
						for (var j = 0; j < m_GridHeight; j++) {
							var node = m_ClassicGridItemArray[i, j];
							if (node != null) {
								if (node.isMatched) {
									m_ClassicGridItemArray[i, j] = null;
									dropNum++;
									#region 播放清除特效 增加金币 
									// Kill callbacks fire 0.08 s apart in removal order, and score
									// values are handed out in callback order.
									var delayIndex = m_ClearGridItemCount; 
									TMonoSingleton<ClassicModeMgr>.S.Mono().CallWithDelay(() => {
										node.Kill();
										var position = node.transform.position;
										TSingleton<EventSystem>.S.Send(EventID.OnSpawnScoreItem, position, m_Score);
										TMonoSingleton<ClassicModeMgr>.S.AddScore(m_Score);
										m_Score += m_DeltaScore;
										var effectName = GetClearEffectNameByType(node.itemType);
										TSingleton<EffectMgr>.S.ShowEffect(effectName, position);
									}, delayIndex * 0.08f);
									#endregion
									m_ClearGridItemCount++;
								} else {
									if (dropNum > 0) {
										var targetPosX = i;
										var targetPosY = j - dropNum;
										node.posX = targetPosX;
										node.posY = targetPosY;
										if (node.posX % 2 == 0) {
											node.PrepareMoveTarget(new Vector2(targetPosX * m_CellWidth + initX, (targetPosY + 0.5f) * m_CellHeight), m_DropSpeed, false);
										}
										else {
											node.PrepareMoveTarget(new Vector2(targetPosX * m_CellWidth + initX, targetPosY * m_CellHeight), m_DropSpeed, false);
										}
										m_ClassicGridItemArray[targetPosX, targetPosY] = node;
										m_ClassicGridItemArray[i, j] = null;
									}
								}
							}
						}
					}

					#region 庆祝特效
					// A clear of five or more tiles sends the cheer animation event with the
					// count.
					if (m_ClearGridItemCount >= 5) {
						TSingleton<EventSystem>.S.Send(EventID.OnShowCheerSpine, m_ClearGridItemCount);
					}
					#endregion

					#region 清除音效 , 检测是否能弹出红包

					// Only a clear of two or more counts toward the bonus interval and adds one
					// redpack power. The counter resets when a bonus is offered.
					if (m_ClearGridItemCount >= 2) {
						PlayClearSound(m_ClearGridItemCount);
						m_ClearCount += 1;
						TSingleton<GameDataMgr>.S.GetClassicModeData().AddRedpackPower(1);
						if (m_ClearCount >= TSingleton<BonusMgr>.S.classicModeBonusInterval) {
							m_ClearCount = 0;
							ShowBonusItem();
						}
					}
					#endregion

					#region 刷新画面
					// Entering DROPPING starts the drop routine after this delay.
					m_DropDelayTime = m_ClearGridItemCount * 0.1f;
					SetState(State.DROPPING);

					#endregion
				} else {
					// A failed match clears the flags it set, so those tiles can be matched by the
					// next tap.
					for (var i = 0; i < matchList.Count; i++) {
						matchList[i].isMatched = false;
					}
				}
				matchList.Clear();
				matchList = null;
			}
		}

		/// <summary>
		/// Only when BonusMgr allows it, spawns a bonus on a random tile that has none. If every
		/// tile already has one, nothing happens.
		/// </summary>
		private void ShowBonusItem() {
			if (!TSingleton<BonusMgr>.S.ShouldSpawnRandomRedpack()) {
				return;
			}
			var tempList = new List<ClassicGridItem>();
			for (var i = 0; i < m_GridWidth; i++) {
				for (var j = 0; j < m_GridHeight; j++) {
					var item = m_ClassicGridItemArray[i, j];
					if (item != null && !item.isContainBonus) {
						tempList.Add(item);
					}
				}
			}

			if (tempList.Count > 0) {
				var randomIndex = UnityEngine.Random.Range(0, tempList.Count);
				var chosenItem = tempList[randomIndex];
				chosenItem.isContainBonus = true;
				TSingleton<BonusMgr>.S.SpawnBonusItem(chosenItem.transform, chosenItem.transform.position);
			}
		}

	    /// <summary>
	    /// Below five tiles no sound plays. Exactly 6 or 7 have their own sounds, and 5 or 8 and
	    /// more play "clear_normal".
	    /// </summary>
	    private void PlayClearSound(int count) {
		    if (count < 5) {
			    return;
		    }
		    var soundName = "clear_normal";
		    if (count == 5) soundName = "clear_normal";
		    else if (count == 6) soundName = "clear_6";
		    else if (count == 7) soundName = "clear_7";
		    TMonoSingleton<AudioMgr>.S.PlaySound(soundName);
	    }
		
		/// <summary>
		/// Same flood fill and neighbour rules as Check, but it marks isMatched, which stays set
		/// after the call returns.
		/// </summary>
		private List<ClassicGridItem> Match(int x, int y, GridItemType type) {
			if (x < 0 || y < 0 || x >= m_GridWidth || y >= m_GridHeight) {
				return null;
			}
			var resultList = new List<ClassicGridItem>();
			var node = m_ClassicGridItemArray[x, y];
			if (node != null && !node.isMatched && node.itemType == type) {
				node.isMatched = true;
				resultList.Add(node);
				List<ClassicGridItem> neighbourMatches = null;
				if (x % 2 == 0) {
					neighbourMatches = Match(x - 1, y + 1, type);
					if (neighbourMatches != null) {
						resultList.AddRange(neighbourMatches);
					}
					neighbourMatches = Match(x - 1, y, type);
					if (neighbourMatches != null) {
						resultList.AddRange(neighbourMatches);
					}
					neighbourMatches = Match(x + 1, y + 1, type);
					if (neighbourMatches != null) {
						resultList.AddRange(neighbourMatches);
					}
					neighbourMatches = Match(x + 1, y, type);
					if (neighbourMatches != null) {
						resultList.AddRange(neighbourMatches);
					}
					neighbourMatches = Match(x, y - 1, type);
					if (neighbourMatches != null) {
						resultList.AddRange(neighbourMatches);
					}
					neighbourMatches = Match(x, y + 1, type);
					if (neighbourMatches != null) {
						resultList.AddRange(neighbourMatches);
					}
				} else {
					neighbourMatches = Match(x - 1, y - 1, type);
					if (neighbourMatches != null) {
						resultList.AddRange(neighbourMatches);
					}
					neighbourMatches = Match(x - 1, y, type);
					if (neighbourMatches != null) {
						resultList.AddRange(neighbourMatches);
					}
					neighbourMatches = Match(x + 1, y - 1, type);
					if (neighbourMatches != null) {
						resultList.AddRange(neighbourMatches);
					}
					neighbourMatches = Match(x + 1, y, type);
					if (neighbourMatches != null) {
						resultList.AddRange(neighbourMatches);
					}
					neighbourMatches = Match(x, y - 1, type);
					if (neighbourMatches != null) {
						resultList.AddRange(neighbourMatches);
					}
					neighbourMatches = Match(x, y + 1, type);
					if (neighbourMatches != null) {
						resultList.AddRange(neighbourMatches);
					}
				}
			}
			return resultList;
		}

		private void OnLevelFinish() {
		    // INIT ends the idle state so taps are refused, and the drop routine sees the flag and
		    // does not return to IDLE.
		    SetState(State.INIT);
			m_IsLevelFinished = true;
			TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddAllLevelPassCount();
			// The level goes up when the current score reaches the table score for the current
			// level.
			var cScore = TSingleton<GameDataMgr>.S.GetClassicModeData().score;
			var nScore = TDClassicModeLevelTable.GetData(TSingleton<GameDataMgr>.S.GetClassicModeData().level).score;
			if (cScore >= nScore) {
				TSingleton<GameDataMgr>.S.GetClassicModeData().AddLevel(1);
			}
		    for (int i = 0; i < m_GridWidth; i++) {
		        for (int j = 0; j < m_GridHeight; j++) {
		            ClassicGridItem item = m_ClassicGridItemArray[i, j];
		            if(item != null) {
						// Bonus objects on the remaining tiles are removed at once, before the
						// clear effects run.
						var bonusItem = item.GetComponentInChildren<BonusItem>();
						if (bonusItem != null){
							UnityEngine.Object.DestroyImmediate(bonusItem.gameObject);
						}
						item.ShowClearTipEffect();
		            }
		        }
		    }

			#region 清除算法
			// Remaining tiles are cleared 1 s + 0.08 s apart: with three, at 1.0, 1.08 and 1.16 s.
			// Each cell is nulled in its callback, so the array still holds the tiles until then.
			var delayIndex = 0;
			for (int i = 0; i < m_GridWidth; i++) {
				for (int j = 0; j < m_GridHeight; j++) {
					var col = i;
					var row = j;
					var item = m_ClassicGridItemArray[i, j];
					if (item != null) {
						// 清除表现
						TMonoSingleton<ClassicModeMgr>.S.Mono().CallWithDelay(() => {
							var effectName = GetClearEffectNameByType(item.itemType);
							TSingleton<EffectMgr>.S.ShowEffect(effectName, item.transform.position);
							item.Kill();
							m_ClassicGridItemArray[col, row] = null;
						}, 1f + delayIndex * 0.08f);
						delayIndex++;
					}
				}
			}
			#endregion

			#region 齿轮隐藏
			// The gear hides at 1.09 + n * 0.08 s: 1.33 s for three tiles, 0.17 s after the last
			// clear.
			TMonoSingleton<ClassicModeMgr>.S.Mono().CallWithDelay(() => {
				TMonoSingleton<ClassicModeMgr>.S.ShowGear(false);
			}, 1.09f + delayIndex * 0.08f);
			#endregion			

			TMonoSingleton<ClassicModeMgr>.S.OnLevelFinished();
			#region 入口
			// After 2.5 + n * 0.09 s, 2.77 s for three tiles, opens the level redpack panel when
			// allowed and a reward ad is ready. Otherwise, when showlevelRedMax is zero, it opens
			// the panel with an extra true argument and calls SetShowMax. Otherwise it shows an
			// interstitial and starts the next level.
			TMonoSingleton<ClassicModeMgr>.S.Mono().CallWithDelay(() => {
				if (TSingleton<BonusMgr>.S.ShouldSpawnLevelRedpack() && TSingleton<AdHelper>.S.IsADRewardReady()) {
					TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.GetRedPackPanel, null, RedpackType.levelRedPack);
				} else if (TSingleton<GameDataMgr>.S.GetPlayerInfoData().showlevelRedMax == 0) {
					TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.GetRedPackPanel, null, RedpackType.levelRedPack, true);
					TSingleton<GameDataMgr>.S.GetPlayerInfoData().SetShowMax();
				} else {
					TSingleton<AdHelper>.S.ShowInterAD("InterFace", "Inter0");
					TMonoSingleton<ClassicModeMgr>.S.StartNextLevel();
				}
			}, 2.5f + delayIndex * 0.09f);
			#endregion
		}

		/// <summary>
		/// Any type not listed falls back to "blue-1".
		/// </summary>
		private string GetClearEffectNameByType(GridItemType type) {
			var effectName = "blue-1";
			switch (type) {
				case GridItemType.Blue :
					effectName = "blue-1";
					break;
				case GridItemType.Green :
					effectName = "green-1";
					break;
				case GridItemType.Purple :
					effectName = "purple-1";
					break;
				case GridItemType.Red :
					effectName = "red-1";
					break;
				case GridItemType.Yellow :
					effectName = "yellow-1";
					break;
			}
			return effectName;
		}
	}
}
