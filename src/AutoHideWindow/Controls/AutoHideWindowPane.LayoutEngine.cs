/*
 * Positions the tab strip, scroll buttons, close button, tab bar and pages of an
 * AutoHideWindowPane, writing the results back into the pane's fields and child controls. Layout
 * takes one of four paths: an empty pane, an auto-hidden pane handled by DoLayoutForHiding, a
 * single page shown without a tab button, or the normal strip. The strip paths place buttons end
 * to end from a start point and scroll so the selected tab stays visible. Whatever passes the
 * right scroll button is trimmed or moved to the menu, and the first and last visible indexes are
 * recorded on the pane. AutoHideWindowSplitPad supplies the padding between the pane edge and its
 * content.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms.Layout;
#endregion

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{	/// <summary>
	/// AutoHideWindowPane派生于AutoHideWindowBase，是一个能够容纳TabPage的容器控件
	/// </summary>
	public sealed partial class AutoHideWindowPane : AutoHideWindowBase,
		ISupportBeginUpdate,System.Collections.Generic.IEnumerable<AutoHideWindowTabPage>
	{
		internal sealed partial class AutoHideWindowingPaneLayoutEngine : LayoutEngine
		{
			/// <summary>
			/// 布局
			/// </summary>
			public override bool Layout(object container,LayoutEventArgs layoutEventArgs)
			{
				// Only an engine with an owner pane does custom work; otherwise the default engine
				// runs. Every owner path returns false, so the parent is not asked to lay out
				// again.
				if (_owner != null)
				{
					// A call that arrives while a pass is still running returns at once; each path
					// that raises _currentCalc clears it again before ResumeLayout.
					if (_currentCalc)
					{
						return false;
					}

					// The main rectangle is recomputed only when the size or hide status differs
					// from the saved _lastSize and _lastHideStatus, and this happens before the
					// guard is raised.
					if (!_owner.Size.Equals(_owner._lastSize) ||
						_owner._dockHiding != _owner._lastHideStatus)
					{
						_owner.CalcMainRect();
					}
					_currentCalc = true;

					AutoHideWindowPane tc = _owner;
					// With no pages, the scroll and close buttons are hidden and only the tab bar,
					// when enabled, is shown across the full width; TabLastVisibleIndex resets to
					// 0.
					if (tc.TabPages.Count == 0)
					{
						tc.SuspendLayout();
						
						tc._buttonClose.Visible = false;
						tc._buttonL.Visible = false;
						tc._buttonR.Visible = false;
						if (tc.EnabledBar)
						{
							tc._tabbar.Width = tc.Width;
							if (!tc._tabbar.Visible)
							{
								tc._tabbar.Visible = true;
							}
						}
						else
						{
							if (tc._tabbar.Visible)
							{
								tc._tabbar.Visible = false;
							}
						}
						tc.TabLastVisibleIndex = 0;
						_currentCalc = false;
						tc.ResumeLayout(false);

						return false;
					}
					// Any hide status other than None uses the separate hiding layout, which sizes
					// the strip from HidingWidth and HidingHeight.
					if (tc.HideStatus!=AutoHideWindowHideStatus.None)
					{
						tc.SuspendLayout();
						DoLayoutForHiding(tc);
						_currentCalc = false;
						tc.ResumeLayout(false);

						return false;
					}

					// Single panel style with exactly one page: there is no tab button and no
					// scroll buttons, and the page fills the main rectangle below the tab bar, or
					// the whole padded area when there is no bar.
					if (tc.EnabledSinglePanelStyle && tc.TabPages.Count == 1)
					{
						tc.SuspendLayout();
						tc.TabLastVisibleIndex = 0;

						tc._buttonClose.Visible = false;
						tc._buttonL.Visible = false;
						tc._buttonR.Visible = false;

						int space = 0;
						bool canhide = false;
						// Inside a bay the page is inset by one pixel on each side, and the bar's
						// hide flag follows CanHide only when _useBar is set.
						if (tc.DockParentBay!=null)
						{
							if (tc._useBar)
							{
								canhide = tc.CanHide;
							}
							space = 1;
						}

						AutoHideWindowTabPage tp = tc.TabPages[0];
						if (tc.EnabledBar)
						{
							Rectangle barRect = new Rectangle(
								tc._spPad.Left,tc._spPad.Top,
								tc.Width-tc._spPad.Hol,tc._tabbar.Height);
							// When only the hide flag changed and the bounds are already equal,
							// the bar is relaid directly with the new flag; otherwise the new
							// bounds are assigned.
							if (canhide!=tc._tabbar.CanHide &&
								barRect.Equals(tc._tabbar.Bounds))
							{
								tc._tabbar.DoLayout(canhide);
							}
							else
							{
								tc._tabbar.Bounds = barRect;
							}

							int mainTop = tc._tabbar.Height+tc._spPad.Top;
							if (!tc._tabbar.Visible)
							{
								tc._tabbar.Visible = true;
							}

							// Example: padding 1,1,2,2, pane 200x150, bar height 20 and space 1
							// give mainTop 21 and a rectangle at (2,21) sized 195x126.
							tc._rectMain = new Rectangle(
								tc._spPad.Left+space,mainTop,
								tc.Width-tc._spPad.Hol-(space*2),tc.Height-mainTop-tc._spPad.Bottom-space);
							tp.Bounds = tc._rectMain;
						}
						else
						{
							if (tc._tabbar.Visible)
							{
								tc._tabbar.Visible = false;
							}
							tc._rectMain = new Rectangle(
								tc._spPad.Left+space,tc._spPad.Top,
								tc.Width-tc._spPad.Hol-(space*2),tc.Height-tc._spPad.Ver-space);
							tp.Bounds = tc._rectMain;
						}
						tp.Button.Visible = false;
						tp.Visible = true;
					
						_currentCalc = false;
						tc.ResumeLayout(false);

						return false;
					}

					tc.SuspendLayout();

					// Without a tab bar the close button is shown at the strip end, and the right
					// scroll button moves one button width further left (btncount 2 instead of 1).
					bool showClose = !tc.EnabledBar;
					int btncount = showClose?2:1;
					if (showClose)
					{
						tc._buttonClose.Visible = true;
					}
					else
					{
						tc._buttonClose.Visible = false;
					}

					AutoHideWindowSplitPad splitpad = tc._spPad;

					bool canhideTabbar = false;
					if (tc.DockParentBay!=null && tc._useBar)
					{
						canhideTabbar = tc.CanHide;
					}

					#region 处理tab区边框
					// toptab starts at the top padding and moves down past the tab bar when the
					// bar is shown, so the strip sits under it; Bottom alignment replaces this
					// value.
					int toptab = splitpad.Top;
					Rectangle rect;
					if (tc.EnabledBar)
					{
						rect = new Rectangle(
							splitpad.Left,splitpad.Top,
							tc.Width-splitpad.Hol,tc._tabbar.Height);
						if (canhideTabbar!=tc._tabbar.CanHide &&
							rect.Equals(tc._tabbar.Bounds))
						{
							tc._tabbar.DoLayout(canhideTabbar);
						}
						else
						{
							tc._tabbar.Bounds = rect;
						}
						toptab += tc._tabbar.Height;
						if (!tc._tabbar.Visible)
						{
							tc._tabbar.Visible = true;
						}
					}
					else
					{
						if (tc._tabbar.Visible)
						{
							tc._tabbar.Visible = false;
						}
					}
					#endregion
					_lastCanhide = canhideTabbar;
					#region 计算标签组合的位置
					int leftTab = splitpad.Left;
					//表示Tab按钮的排列方向
					int horizontal = 0;
					int vertical = 0;
					int butCloseWidth = tc._buttonClose.Width;
					// Only the limit along the flow direction is set below; the other stays
					// int.MaxValue, so it cannot trigger an overflow.
					int maxRightPoint = int.MaxValue;
					int maxBottomPoint = int.MaxValue;
					// dxb centres a button of width butCloseWidth across the strip thickness dx;
					// for example, dx 24 and width 16 give an offset of 4.
					int dx = tc.TabDx;
					int dxb = (dx - butCloseWidth)/2;

					AutoHideWindowDirection radioh = tc.TabAlignment;
					// Top and Bottom lay tabs left to right, and Left and Right lay them top to
					// bottom; the strip is dx thick, sits on the edge given by TabAlignment, and
					// its first tab starts one pixel in from the padding.
					switch (tc.TabAlignment)
					{
						case AutoHideWindowDirection.Top:
							horizontal = 1;
							vertical = 0;
							
							leftTab += 1;
							tc._buttonClose.Location = new Point(tc.Width-butCloseWidth-2-splitpad.Right,toptab+dxb);
							tc._buttonL.Location = new Point(leftTab,toptab+dxb);
							// Example: width 200, button 16, right padding 2 and btncount 2 put
							// the close button at x 180 and the right scroll button at x 148,
							// leaving one button slot between them.
							tc._buttonR.Location = new Point(tc.Width-butCloseWidth*(btncount+1)-2-splitpad.Right,toptab+dxb);
						
							tc._buttonL.Direction = ButtonPin.PinDirection.Left;
							tc._buttonR.Direction = ButtonPin.PinDirection.Right;
							break;
						case AutoHideWindowDirection.Left:
							toptab += 1;
							horizontal = 0;
							vertical = 1;
							
							tc._buttonClose.Location = new Point(leftTab+dxb,tc.Height-butCloseWidth-2-splitpad.Bottom);
							tc._buttonL.Location = new Point(leftTab+dxb,toptab);
							tc._buttonR.Location = new Point(leftTab+dxb,tc.Height-butCloseWidth*(btncount+1)-2-splitpad.Bottom);
							
							tc._buttonL.Direction = ButtonPin.PinDirection.Top;
							tc._buttonR.Direction = ButtonPin.PinDirection.Bottom;
							break;
						case AutoHideWindowDirection.Bottom:
							// The strip is pinned to the bottom: pane height minus strip thickness
							// minus bottom padding.
							toptab = tc.Height-dx-splitpad.Bottom;
							horizontal = 1;
							vertical = 0;
							
							leftTab += 1;
							tc._buttonClose.Location = new Point(tc.Width-butCloseWidth-2-splitpad.Right,toptab+dxb);
							tc._buttonL.Location = new Point(leftTab,toptab+dxb);
							tc._buttonR.Location = new Point(tc.Width-butCloseWidth*(btncount+1)-2-splitpad.Right,toptab+dxb);
						
							tc._buttonL.Direction = ButtonPin.PinDirection.Left;
							tc._buttonR.Direction = ButtonPin.PinDirection.Right;

							break;
						case AutoHideWindowDirection.Right:
							// Right alignment pins the strip against the right padding.
							leftTab = tc.Width-dx-splitpad.Right;
							toptab += 1;
							horizontal = 0;
							vertical = 1;
							
							tc._buttonClose.Location = new Point(leftTab+dxb,tc.Height-butCloseWidth-2-splitpad.Bottom);
							tc._buttonL.Location = new Point(leftTab+dxb,toptab);
							tc._buttonR.Location = new Point(leftTab+dxb,tc.Height-butCloseWidth*(btncount+1)-2-splitpad.Bottom);
							
							tc._buttonL.Direction = ButtonPin.PinDirection.Top;
							tc._buttonR.Direction = ButtonPin.PinDirection.Bottom;
							break;
					}
					// The near edge of the right scroll button is the hard limit for tab buttons.
					if (horizontal>0)
					{
						maxRightPoint = tc._buttonR.Left;
					}
					else
					{
						maxBottomPoint = tc._buttonR.Top;
					}
					#endregion
					//开始计算每个按钮的位置
					Point pos = new Point(
						leftTab,toptab);

					// The overflow menu is emptied and refilled on each pass with every tab that
					// ends up without a visible button.
					tc.ClearMenu();
					
					bool endpos = false;				

					#region 判断是否滚动
					int tabFirstVisible = tc.TabFirstVisibleIndex;
					int selectIndex = tc.SelectedIndex;
					// Scrolling keeps the selected tab visible. If it lies before the first
					// visible tab, it becomes the first; if it lies after, the code walks back
					// from it, subtracting button sizes from the limit, and stops once less than
					// butCloseWidth+1 remains.
					if (selectIndex!=-1)
					{
						if (selectIndex<tabFirstVisible)
						{
							tabFirstVisible = selectIndex;
							tc.TabFirstVisibleIndex = selectIndex;
						}
						else if (selectIndex>tabFirstVisible)
						{
							if (horizontal>0)
							{
								int calc = maxRightPoint;
								
								// Example: limit 148, buttons 60 wide, selected 3, first 0: the
								// remainder is 88 after k 3, 28 after k 2 and -32 after k 1, so
								// the first visible becomes min(3,2) = 2. The sizes used here are
								// those left by the previous pass.
								for (int k=selectIndex;k>=tabFirstVisible;k--)
								{
									calc -= tc.TabPages[k].Button.Width;
									if (calc<butCloseWidth+1)
									{
										tabFirstVisible = Math.Min(selectIndex,k+1);
										tc.TabFirstVisibleIndex = tabFirstVisible;
										break;								
									}
								}
							}
							else
							{							
								int calc = maxBottomPoint;
								for (int k=selectIndex;k>=tabFirstVisible;k--)
								{
									calc -= tc.TabPages[k].Button.Height;
									if (calc<butCloseWidth+1)
									{
										tabFirstVisible = Math.Min(selectIndex,k+1);
										tc.TabFirstVisibleIndex = tabFirstVisible;
										break;								
									}
								}
							}
						}
					}
					bool showLeftButton = tabFirstVisible>0;
					#endregion

					// The left scroll button is shown whenever tabs are scrolled off or slide mode
					// is on, and the first tab starts just past it.
					if (showLeftButton || _isSlideMode)
					{
						//需要显示左边滚动按钮
						tc._buttonL.Visible = true;
						if (horizontal>0)
						{
							pos.X += tc._buttonL.Width+1;
						}
						else
						{
							pos.Y += tc._buttonL.Height+1;
						}
					}
					else
					{
						tc._buttonL.Visible = false;
					}

					// Tabs scrolled off the start lose their button and page visibility and are
					// listed in the menu.
					for (int i=0;i<tabFirstVisible;i++)
					{
						AutoHideWindowTabPage tabpage = tc.TabPages[i];
						if (tabpage.Button.Visible)
						{
							tabpage.Button.Visible = false;
						}
						tabpage.Button.IsEndTab = false;
						if (tabpage.Visible)
						{
							tabpage.Visible = false;
						}
						tc.AddTabToMenu(tabpage);
					}

					#region 计算选项卡
					bool contSelect = false;
					for (int i=tabFirstVisible;i<tc.TabCount;i++)
					{
						AutoHideWindowTabPage tabpage = tc.TabPages[i];
						AutoHideWindowTabButton tabbutton = tabpage.Button;
						
						tabbutton.SuspendLayout();
						tabbutton.IsEndTab = false;
						if (!endpos)
						{
							#region 计算原始位置
							// Each button is reset to its natural size and placed at the running
							// position before it is checked against the limit.
							tabbutton.ResetSize();
							tabbutton.Location = pos;
							#endregion
							
							// First overflow: if more than MinimumWidth remains before the limit,
							// the button is shrunk to fit and becomes the last visible end tab;
							// otherwise it goes to the menu and the previous button is marked as
							// the end tab. Either way, all later tabs go to the menu.
							if (tabbutton.Bottom>maxBottomPoint ||
								tabbutton.Right>maxRightPoint)
							{
								//已经到了尽头
								if (horizontal>0 &&
									maxRightPoint - tabbutton.Left - 1>tabbutton.MinimumWidth)
								{
									tabbutton.Alignment = radioh;
									tabbutton.IsEndTab = true;
									tc.TabLastVisibleIndex = i;
									// Example: a limit of 148 and a button left edge of 120 leave
									// 148-120-1 = 27 pixels, and this branch is used only if that
									// exceeds MinimumWidth.
									tabbutton.SetTempSize(
										maxRightPoint - tabbutton.Left - 1);
									if (tabpage.IsSelected)
									{
										contSelect = true;
									}
									if (!tabbutton.Visible)
									{
										tabbutton.Visible = true;
									}
								}
								else if (vertical>0 &&
									maxBottomPoint - tabbutton.Top - 1>tabbutton.MinimumWidth)
								{
									tabbutton.Alignment = radioh;
									tabbutton.IsEndTab = true;
									tc.TabLastVisibleIndex = i; 
									tabbutton.SetTempSize(
										maxBottomPoint - tabbutton.Top - 1);
									if (tabpage.IsSelected)
									{
										contSelect = true;
									}
									if (!tabbutton.Visible)
									{
										tabbutton.Visible = true;
									}
								}
								else
								{
									// With i at 0 there is no previous button, so
									// TabLastVisibleIndex keeps its old value.
									if (i>0)
									{
										tc.TabPages[i-1].Button.IsEndTab = true;
										tc.TabLastVisibleIndex = i-1;
									}
									tc.AddTabToMenu(tabpage);
									tabbutton.Visible = false;
								}
								endpos = true;
								showLeftButton = true;
							}
							else
							{
								tabbutton.Alignment = radioh;
								if (!tabbutton.Visible)
								{
									tabbutton.Visible = true;
								}
								if (tabpage.IsSelected)
								{
									contSelect = true;
								}
								// Only the flow coordinate advances, since one of horizontal and
								// vertical is 0.
								pos.X += horizontal * tabbutton.Width;
								pos.Y += vertical * tabbutton.Height;
							}
						}
						else
						{
							// Once the end is reached, every remaining tab is hidden and listed in
							// the menu.
							tabbutton.Alignment = radioh;
							if (tabbutton.Visible)
							{
								tabbutton.Visible = false;
							}
							tabbutton.IsEndTab = false;
							tc.AddTabToMenu(tabpage);
						}
						// Outside slide mode only the selected page is shown, sized to MainRect;
						// in slide mode page visibility is left unchanged.
						if (!_isSlideMode)
						{
							if (i==tc.SelectedIndex)
							{
								tabpage.Bounds = tc.MainRect;
								if (!tabpage.Visible)
								{
									tabpage.Visible = true;
								}
							}
							else if (tabpage.Visible)
							{
								tabpage.Visible = false;
							}
						}
						tabbutton.ResumeLayout(false);
					}
					#endregion

					//没有放满时开始对齐最后选项卡的位置
					if (!endpos)
					{
						// When every tab fits, the last tab becomes the end tab and the right
						// scroll button is shown only in slide mode.
						if (tc.TabPages.Count>0)
						{
							tc.TabLastVisibleIndex = tc.TabCount-1;
							tc.TabPages[tc.TabCount-1].Button.IsEndTab = true;
						}

						tc._buttonR.Visible = _isSlideMode;
					}
					else
					{
						tc._buttonR.Visible = true;
					}
					
					// The close button is enabled only when the selected tab got a visible button
					// in this pass.
					tc._buttonClose.Enabled = contSelect;

					#region 调整布局
					tc.TabFirstVisibleIndex = tabFirstVisible;
					#endregion

					_currentCalc = false;
					tc.ResumeLayout(false);

					return false;
				}
				
				return base.Layout(container,layoutEventArgs);
			}
			/// <summary>
			/// Lays out the strip of a pane whose HideStatus is not None, along HideDirection.
			/// Buttons are spaced 5 pixels apart and drawn with the opposite alignment, so Top
			/// hiding uses Bottom. The close button is hidden and the tab bar is made visible here.
			/// </summary>
			private void DoLayoutForHiding(AutoHideWindowPane tc)
			{
				bool useBar = tc.UseBar;
				int btncount = 2;

				tc._buttonClose.Visible = false;
				int bwid = 0;
				int hbwid = 0;
				int mbwid = 0;
				// The bay's split width is divided into two parts with the larger on the far side;
				// for example, 5 gives hbwid 2 and mbwid 3. Outside a bay all three are 0.
				if (tc.DockParentBay!=null)
				{
					bwid = tc.DockParentBay.DockSplitWidth;
					hbwid = bwid/2;
					mbwid = bwid - hbwid;
				}
				int toptab = hbwid;
				if (!tc._tabbar.Visible)
				{
					tc._tabbar.Visible = true;
				}
				int leftTab = hbwid;
				int horizontal = 0;
				int vertical = 0;
				int butCloseWidth = tc._buttonClose.Width;
				int maxRightPoint = int.MaxValue;
				int maxBottomPoint = int.MaxValue;
				int dx = tc.TabDx;
				int dxb = (dx - butCloseWidth)/2;
                AutoHideWindowDirection radioh = AutoHideWindowDirection.Top;
				switch (tc.HideDirection)
				{
					case AutoHideWindowDirection.Top:
                        radioh = AutoHideWindowDirection.Bottom;
						horizontal = 1;
						vertical = 0;
						leftTab = 2;

						int hh = tc.HidingHeight;

						// While auto showing, the bar spans the width at y = dx+dxb+hbwid and the
						// right scroll button moves right by one slot (btncount 1). Otherwise only
						// the bar's location changes, to the strip's right end, centred in the
						// hiding height.
						if (tc.HideStatus==AutoHideWindowHideStatus.AutoShowing)
						{
							btncount = 1;

							tc._tabbar.Bounds =
								new Rectangle(hbwid,dx+dxb+hbwid,
                                    tc.Width-bwid,tc._tabbar.Height);
						}
						else
						{
							toptab = 0;
							int h = (hh - tc._tabbar.Height)/2;
							tc._tabbar.Location = 
								new Point(tc.Width-butCloseWidth-2-mbwid,h);
						}
						// The strip is centred in the hiding height: hh 30 and dx 24 give toptab
						// 3.
						toptab = (hh - dx)/2;
						
						tc._buttonL.Location = new Point(leftTab,toptab+dxb);
						tc._buttonR.Location = new Point(tc.Width-butCloseWidth*(btncount+1)-2-mbwid,toptab+dxb);
					
						tc._buttonL.Direction = ButtonPin.PinDirection.Left;
						tc._buttonR.Direction = ButtonPin.PinDirection.Right;
						break;
					case AutoHideWindowDirection.Left:
                        radioh = AutoHideWindowDirection.Right;
						// Left and Right hiding both use btncount 1 and start the strip two pixels
						// below HidingHeight.
						btncount = 1;
						
						toptab = tc.HidingHeight+2;
						int wdx = tc.HidingWidth;

						horizontal = 0;
						vertical = 1;

						// While auto showing, the bar lies beside the strip, offset dx+3 from the
						// left; otherwise it is centred in HidingWidth, in the area above the
						// strip start.
						if (tc.HideStatus==AutoHideWindowHideStatus.AutoShowing)
						{
							tc._tabbar.Bounds =
								new Rectangle(hbwid+dx+3,hbwid,
                                    tc.Width-bwid-dx-dxb-3,tc._tabbar.Height);
						}
						else
						{
							leftTab = 0;
							int wid = (wdx - tc._tabbar.Width)/2;
							tc._tabbar.Location = 
								new Point(wid,(toptab-tc._tabbar.Height)/2);
						}
						// The strip is centred across HidingWidth, and the odd pixel falls on the
						// right.
						leftTab = (wdx - dx)/2;

						tc._buttonL.Location = new Point(leftTab+dxb,toptab);
						tc._buttonR.Location = new Point(leftTab+dxb,tc.Height-butCloseWidth*(btncount+1)-2-mbwid);

						tc._buttonL.Direction = ButtonPin.PinDirection.Top;
						tc._buttonR.Direction = ButtonPin.PinDirection.Bottom;
						break;
					case AutoHideWindowDirection.Bottom:
						radioh = AutoHideWindowDirection.Top;
						toptab = tc.Height-dx-mbwid;
						horizontal = 1;
						vertical = 0;
						leftTab = 2;

						int hdx = tc.HidingHeight;

						if (tc.HideStatus==AutoHideWindowHideStatus.AutoShowing)
						{
							btncount = 1;

							tc._tabbar.Bounds =
								new Rectangle(hbwid,hbwid+3,
                                    tc.Width-bwid,tc._tabbar.Height);
						}
						else
						{
							toptab = tc.Height-dx;
							int hdator = hdx - tc._tabbar.Height;
							int da = hdator - hdator/2;
							tc._tabbar.Location = 
								new Point(tc.Width-butCloseWidth-2-mbwid,
                                    tc.Height - hdx + da);
						}
						// Centres the strip in the last hdx pixels with the odd pixel above it:
						// hdx 31 and dx 24 give a gap of 7-3 = 4, so toptab is Height-27.
						toptab = tc.Height - hdx + (hdx-dx-(hdx-dx)/2);
						
						tc._buttonL.Location = new Point(leftTab,toptab+dxb);
						tc._buttonR.Location = new Point(tc.Width-butCloseWidth*(btncount+1)-2-mbwid,toptab+dxb);
					
						tc._buttonL.Direction = ButtonPin.PinDirection.Left;
						tc._buttonR.Direction = ButtonPin.PinDirection.Right;
						
						break;
					case AutoHideWindowDirection.Right:
						radioh = AutoHideWindowDirection.Left;
						btncount = 1;

						leftTab = tc.Width-dx-mbwid;
						toptab = tc.HidingHeight+2;

						int udx = tc.HidingWidth;

						horizontal = 0;
						vertical = 1;

						if (tc.HideStatus==AutoHideWindowHideStatus.AutoShowing)
						{
							tc._tabbar.Bounds =
								new Rectangle(hbwid+3,hbwid,
                                    tc.Width-bwid-dx-dxb-3,tc._tabbar.Height);
						}
						else
						{
							leftTab = tc.Width-dx;

							int udator = udx - tc._tabbar.Width;
							int da = udator - udator/2;
							tc._tabbar.Location = 
								new Point(tc.Width-udx+da,(toptab-tc._tabbar.Height)/2);
						}
						// Same centring as Bottom, measured from the right edge across
						// HidingWidth.
						leftTab = tc.Width-udx + (udx - dx-(udx-dx)/2);

						tc._buttonL.Location = new Point(leftTab+dxb,toptab);
						tc._buttonR.Location = new Point(leftTab+dxb,tc.Height-butCloseWidth*(btncount+1)-2-mbwid);
					
						tc._buttonL.Direction = ButtonPin.PinDirection.Top;
						tc._buttonR.Direction = ButtonPin.PinDirection.Bottom;
						break;
				}
				Point pos = new Point(
					leftTab,toptab);

				tc.ClearMenu();
				// The scroll limit comes from the right button placed above.
				if (horizontal>0)
				{
					maxRightPoint = tc._buttonR.Left;
				}
				else
				{
					maxBottomPoint = tc._buttonR.Top;
				}
				bool endpos = false;


				#region 判断是否滚动
				// Gap between adjacent buttons in hiding mode; the scroll check subtracts it with
				// each button so that both passes agree.
				int space = 5;
				int tabFirstVisible = tc.TabFirstVisibleIndex;
				int selectIndex = tc.SelectedIndex;
				if (selectIndex!=-1)
				{
					if (selectIndex<tabFirstVisible)
					{
						tabFirstVisible = selectIndex;
						tc.TabFirstVisibleIndex = selectIndex;
					}
					else if (selectIndex>tabFirstVisible)
					{
						if (horizontal>0)
						{
							int calc = maxRightPoint;
								
							for (int k=selectIndex;k>=tabFirstVisible;k--)
							{
								calc -= space + tc.TabPages[k].Button.Width;
								if (calc<butCloseWidth+1)
								{
									tabFirstVisible = Math.Min(selectIndex,k+1);
									tc.TabFirstVisibleIndex = tabFirstVisible;
									break;								
								}
							}
						}
						else
						{							
							int calc = maxBottomPoint;
							for (int k=selectIndex;k>=tabFirstVisible;k--)
							{
								calc -= (space + tc.TabPages[k].Button.Height);
								if (calc<butCloseWidth+1)
								{
									tabFirstVisible = Math.Min(selectIndex,k+1);
									tc.TabFirstVisibleIndex = tabFirstVisible;
									break;								
								}
							}
						}
					}
				}
				bool showLeftButton = tabFirstVisible>0;
				#endregion

				if (showLeftButton || _isSlideMode)
				{
					tc._buttonL.Visible = true;
					if (horizontal>0)
					{
						pos.X += tc._buttonL.Width+1;
					}
					else
					{
						pos.Y += tc._buttonL.Height+1;
					}
				}
				else
				{
					tc._buttonL.Visible = false;
				}

				for (int i=0;i<tabFirstVisible;i++)
				{
					AutoHideWindowTabPage tabpage = tc.TabPages[i];
					if (tabpage.Button.Visible)
					{
						tabpage.Button.Visible = false;
					}
					tabpage.Button.IsEndTab = false;

					if (tabpage.Visible)
					{
						tabpage.Visible = false;
					}
					tc.AddTabToMenu(tabpage);
				}
			
				//当前是隐藏模式
				#region 计算选项卡
				bool contSelect = false;

				// Pages are shown only while auto showing outside slide mode; in every other
				// hiding state all pages are hidden.
				bool cont = !_isSlideMode && tc.HideStatus==AutoHideWindowHideStatus.AutoShowing;
				for (int i=tabFirstVisible;i<tc.TabCount;i++)
				{

					AutoHideWindowTabPage tabpage = tc.TabPages[i];
					AutoHideWindowTabButton tabbutton = tabpage.Button;
					tabbutton.SuspendLayout();
					tabbutton.IsEndTab = false;
					if (!endpos)
					{

						#region 计算原始位置
						tabbutton.ResetSize();
						tabbutton.Location = pos;
						#endregion
							
						if (tabbutton.Bottom>maxBottomPoint ||
							tabbutton.Right>maxRightPoint)
						{
							//已经到了尽头
							if (horizontal>0 &&
								maxRightPoint - tabbutton.Left - 1>tabbutton.MinimumWidth)
							{
								tabbutton.Alignment = radioh;
								tabbutton.IsEndTab = true;
								tc.TabLastVisibleIndex = i;
								tabbutton.SetTempSize(
									maxRightPoint - tabbutton.Left - 1);
								if (tabpage.IsSelected)
								{
									contSelect = true;
								}
								if (!tabbutton.Visible)
								{
									tabbutton.Visible = true;
								}
							}
							else if (vertical>0 &&
								maxBottomPoint - tabbutton.Top - 1>tabbutton.MinimumWidth)
							{
								tabbutton.Alignment = radioh;
								tabbutton.IsEndTab = true;
								tc.TabLastVisibleIndex = i; 
								tabbutton.SetTempSize(
									maxBottomPoint - tabbutton.Top - 1);
								if (tabpage.IsSelected)
								{
									contSelect = true;
								}
								if (!tabbutton.Visible)
								{
									tabbutton.Visible = true;
								}
							}
							else
							{
								if (i>0)
								{
									tc.TabLastVisibleIndex = i-1;
									tc.TabPages[i-1].Button.IsEndTab = true;
								}
								tc.AddTabToMenu(tabpage);
								tabbutton.Visible = false;
							}
							endpos = true;
							showLeftButton = true;
						}
						else
						{
							tabbutton.Alignment = radioh;
							if (!tabbutton.Visible)
							{
								tabbutton.Visible = true;
							}
							if (tabpage.IsSelected)
							{
								contSelect = true;
							}
							pos.X += horizontal * (space + tabbutton.Width);
							pos.Y += vertical * (space + tabbutton.Height);
						}
					}
					else
					{
						if (tabbutton.Visible)
						{
							tabbutton.Visible = false;
						}
						tabbutton.IsEndTab = false;
						tc.AddTabToMenu(tabpage);
					}
					if (cont)
					{
						if (i==tc.SelectedIndex)
						{
							tabpage.Bounds = tc.MainRect;
							if (!tabpage.Visible)
							{
								tabpage.Visible = true;
							}
						}
						else if (tabpage.Visible)
						{
							tabpage.Visible = false;
						}
					}
					else if (tabpage.Visible)
					{
						tabpage.Visible = false;
					}
					tabbutton.ResumeLayout(false);
				}
				#endregion

				//没有放满时开始对齐最后选项卡的位置
				if (!endpos)
				{
					if (tc.TabPages.Count>0)
					{
						tc.TabLastVisibleIndex = tc.TabCount-1;
						tc.TabPages[tc.TabCount-1].Button.IsEndTab = true;
					}
					tc._buttonR.Visible = _isSlideMode;
				}
				else
				{
					tc._buttonR.Visible = true;
				}
				tc._buttonClose.Enabled = contSelect;
				#region 调整布局
				tc.TabFirstVisibleIndex = tabFirstVisible;
				#endregion
			}
		}
		
		#region AutoHideWindowSplitPad
		/// <summary>
		/// Inner padding of a pane, one value per edge, read by the layout through Left, Top, Hol
		/// and Ver.
		/// </summary>
		internal class AutoHideWindowSplitPad
		{
			public const int bWidth = 2;
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;
			/// <summary>
			/// Splits the total between the two sides, with the larger half going to Right and
			/// Bottom: 5 gives 2 and 3.
			/// </summary>
			public AutoHideWindowSplitPad(int all)
			{
				Left = Top = all/2;
				Bottom = Right = all - Left;
			}
			public AutoHideWindowSplitPad(int all,AutoHideWindowPane pane,AutoHideWindowBay bay)
			{
				Left = Top = all/2;
				Bottom = Right = all - Left;
				
				SetBounds(pane,bay);
			}
			/// <summary>
			/// Horizontal padding, subtracted from the pane width when sizing the tab bar and main
			/// rectangle.
			/// </summary>
			public int Hol
			{
				get
				{
					return Left + Right;
				}
			}
			/// <summary>
			/// Vertical padding, subtracted from the height of the main rectangle when no bar is
			/// shown.
			/// </summary>
			public int Ver
			{
				get
				{
					return Top + Bottom;
				}
			}
			/// <summary>
			/// While the pane is not hiding, each edge flush with the bay body gets the fixed
			/// bWidth of 2 instead of its split share; other edges keep their values.
			/// </summary>
			public void SetBounds(AutoHideWindowPane pane,
				AutoHideWindowBay bay)
			{
				if (pane._dockHiding == AutoHideWindowHideStatus.None)
				{
					Rectangle rectBay = bay.GetBodyBounds();
					//判断是否靠边一侧
					if (pane.Left == rectBay.Left)
					{
						Left = bWidth;
					}
					if (pane.Top == rectBay.Top)
					{
						Top = bWidth;
					}
					if (pane.Right == rectBay.Right)
					{
						Right = bWidth;
					}
					if (pane.Bottom == rectBay.Bottom)
					{
						Bottom = bWidth;
					}
				}
			}

			/// <summary>
			/// Returns a new zero padding on each call, so callers may change it freely.
			/// </summary>
			public static AutoHideWindowSplitPad Empty
			{
				get
				{
					return new AutoHideWindowSplitPad(0);
				}
			}
		}
		#endregion
	}
}
