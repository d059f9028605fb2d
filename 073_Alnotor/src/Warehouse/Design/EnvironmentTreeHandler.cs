/*
 * Changes how the DevExpress TreeList behind EnvironmentTree responds to the mouse. When the base
 * handler asks CreateState for the column-sizing, regular or editing state, it gets a custom state
 * object; any other state comes from the base. The column-sizing state draws its own guide line
 * and, on release, either widens the row indicator or resizes a column through non-public TreeList
 * members reached by reflection. The regular state adds tooltips, cursor choices for node links
 * and editable text, and a toolbar refresh. The states pass data through the handler's shared
 * Data: mouse-down stores downHitTest and lastDownPoint, and the sizing state reads them on
 * mouse-up.
 */
using System;
using System.Linq;
using System.Drawing;
using DevExpress.XtraTreeList;
using DevExpress.Utils;
using System.Windows.Forms;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.Utils.Design;
using System.Reflection;

namespace Alnotor.Warehouse.Design
{
	internal class EnvironmentTreeHandler : DevExpress.XtraTreeList.Handler.TreeListHandler
	{
		public EnvironmentTreeHandler(TreeList treeList) : base(treeList) { }

		/// <summary>
		/// Exposes the protected fControlState, so outside code can see which state object is
		/// active, for example an EnvironmentTreeRegularState.
		/// </summary>
		public TreeListHandler.TreeListControlState TreeListControlState
		{
			get { return this.fControlState; }
		}

		/// <summary>
		/// Returns only the base result. The custom tooltip logic sits in
		/// EnvironmentTreeRegularState.GetObjectTipInfo.
		/// </summary>
		public override ToolTipControlInfo GetObjectTipInfo(Point point)
		{
			ToolTipControlInfo info = base.GetObjectTipInfo(point);
			return info;
		}

		/// <summary>
		/// The base handler calls this on each state switch. Each call returns a new instance, so a
		/// state object keeps nothing from one switch to the next.
		/// </summary>
		protected override TreeListHandler.TreeListControlState CreateState(TreeListState state)
		{
			if (state == TreeListState.ColumnSizing)
			{
				return new EnvironmentTreeColumnSizingState(this);
			}
			if (state == TreeListState.Regular)
			{
				return new EnvironmentTreeRegularState(this);
			}
			if (state == TreeListState.Editing)
			{
				return new EnvironmentTreeEditingState(this);
			}
			return base.CreateState(state);
		}

		internal class EnvironmentTreeColumnSizingState : DevExpress.XtraTreeList.Handler.TreeListHandler.ColumnSizingState
		{
			public EnvironmentTreeColumnSizingState(TreeListHandler handler) : base(handler) { }

			/// <summary>
			/// Clamps mouseX to the client's left and right edges. DrawReversibleLine inverts
			/// pixels, so drawing at the old X again erases the old line. If the line moved, the
			/// first block erases it at sizingLineX and the second block draws it at the new X.
			/// When erase is true and mouseX equals sizingLineX, only the second block runs, and it
			/// removes the line. The line's bottom is clipped to the visible tree rectangle on
			/// screen.
			/// </summary>
			void SetSizingLineToX(int mouseX, bool erase)
			{
				if (mouseX > this.ViewInfo.ViewRects.Client.Right)
				{
					mouseX = this.ViewInfo.ViewRects.Client.Right;
				}
				if (mouseX < this.ViewInfo.ViewRects.Client.Left)
				{
					mouseX = this.ViewInfo.ViewRects.Client.Left;
				}

				// A sizingLineX of -1 means no line is on screen, so on the first move there is
				// nothing to erase and the line is only drawn.
				if (mouseX != this.Data.sizingLineX && this.Data.sizingLineX != -1)
				{
					Point point = this.TreeList.PointToScreen(new Point(this.Data.sizingLineX, this.ViewInfo.ViewRects.ColumnPanel.Bottom));
					Point point2 = this.TreeList.PointToScreen(new Point(this.Data.sizingLineX, this.ViewInfo.ViewRects.Client.Bottom));
					if (point2.Y > this.VisibleTLScreenRect.Bottom)
					{
						point2.Y = this.VisibleTLScreenRect.Bottom;
					}
					ControlPaint.DrawReversibleLine(point, point2, this.TreeList.ViewInfo.PaintAppearance.Row.BackColor);
				}
				if (mouseX != this.Data.sizingLineX || erase)
				{
					Point point3 = this.TreeList.PointToScreen(new Point(mouseX, this.ViewInfo.ViewRects.ColumnPanel.Bottom));
					Point point4 = this.TreeList.PointToScreen(new Point(mouseX, this.ViewInfo.ViewRects.Client.Bottom));
					if (point4.Y > this.VisibleTLScreenRect.Bottom)
					{
						point4.Y = this.VisibleTLScreenRect.Bottom;
					}
					ControlPaint.DrawReversibleLine(point3, point4, this.TreeList.ViewInfo.PaintAppearance.Row.BackColor);
				}
				this.Data.sizingLineX = mouseX;
			}

			public override void MouseMove(MouseEventArgs e, TreeListHitTest ht)
			{
				this.SetSizingLineToX(e.X, false);
			}				
			private object InvokeNonPublic(object target, string methodName, params object[] args)
			{
				return target.GetType().InvokeMember(methodName,
					BindingFlags.NonPublic | BindingFlags.InvokeMethod | BindingFlags.Instance, null, target, args);
			}
			public override void MouseUp(MouseEventArgs e, TreeListHitTest ht)
			{
				// Passing the current X with erase set inverts the same line once more and clears
				// it. The -1 then marks that no line is shown.
				this.SetSizingLineToX(this.Data.sizingLineX, true);
				this.Data.sizingLineX = -1;
				// Applies the drag unless the release lands on the same column edge where the
				// press began.
				if (ht.HitInfoType != HitInfoType.ColumnEdge || this.Data.downHitTest.ColumnInfo != ht.ColumnInfo)
				{
					// A press hit with no column means the drag started at the row indicator's
					// edge. The horizontal delta goes to IndicatorWidth, which cannot drop below
					// 23. For example, a width of 30 dragged by -10 gives 20, so the width becomes
					// 23.
					if (this.Data.downHitTest.ColumnInfo.Column == null)
					{
						int num = e.X - this.Data.downHitTest.MousePoint.X;
						if (num != 0)
						{
							if (this.TreeList.IndicatorWidth + num < 23)
							{
								this.TreeList.IndicatorWidth = 23;
							}
							else
							{
								this.TreeList.IndicatorWidth += num;
							}
						}
					}
					else
					{
						// ResizeColumn is called by name with the column's visible index, the
						// delta, and the room between the pressed edge and the right end of the
						// rows. FireChanged on the column collection then runs. Both are
						// non-public, so InvokeMember fails with MissingMethodException if either
						// is absent.
						int num2 = this.Data.downHitTest.ColumnInfo.Column.VisibleIndex;
						int num3 = e.X - this.Data.downHitTest.MousePoint.X;

						if (num3 != 0)
						{
							this.InvokeNonPublic(TreeList, "ResizeColumn",
								num2, num3,
								this.ViewInfo.ViewRects.Rows.Right - this.Data.downHitTest.MouseDest.Right);
							this.InvokeNonPublic(this.TreeList.Columns, "FireChanged");
						}
					}
				}
				// The sizing state always ends by going back to Regular, whether or not anything
				// was resized.
				this.SetState(this.Regular);
			}
		}

		internal class EnvironmentTreeRegularState : DevExpress.XtraTreeList.Handler.TreeListHandler.RegularState
		{
			bool nodeLinkMoving;
			Design.DocumentTypesHost.PaintTreeListNodeInfo linkMovingInfo;

			public EnvironmentTreeRegularState(TreeListHandler handler) : base(handler) { }

			public bool NodeLinkMoving
			{
				get { return this.nodeLinkMoving; }
			}
			public DocumentTypesHost.PaintTreeListNodeInfo LinkMovingInfo
			{
				get { return this.linkMovingInfo; }
			}

			/// <summary>
			/// Custom tips are built only when the base supplies none. AddGraphics and
			/// ReleaseGraphics, the latter in finally, wrap a temporary graphics used for
			/// measuring.
			/// </summary>
			public override ToolTipControlInfo GetObjectTipInfo(Point point)
			{
				ToolTipControlInfo info = base.GetObjectTipInfo(point);
				if (info == null)
				{
					TreeListHitTest hit = this.GetHitTest(point);
					if (hit.HitInfoType == HitInfoType.RowIndicator)
					{
						this.ViewInfo.GInfo.AddGraphics(null);
						try
						{
							RowInfo row = this.ViewInfo.GetRowInfoByPoint(point);
							if (row != null)
							{
								if (row.Node.Tag is ActionManager)
								{
									ActionManager manager = row.Node.Tag as ActionManager;
									if (!String.IsNullOrEmpty(manager.Action.Name))
									{
										// The action name is measured on one line with no wrapping
										// or clipping, in the indicator width minus 6 by the row
										// height. The tooltip appears only when the name is wider
										// than that, so it shows only for names cut off in the
										// indicator.
										StringFormat format = new StringFormat(StringFormat.GenericDefault);
										format.Trimming = StringTrimming.None;
										format.FormatFlags |= StringFormatFlags.NoClip;
										format.FormatFlags |= StringFormatFlags.NoWrap;
										Size sizeAvail = new Size(this.TreeList.IndicatorWidth - 6, row.NodeHeight);
										SizeF sizef = this.ViewInfo.GInfo.Graphics.MeasureString(manager.Action.Name,
											this.TreeList.Font, sizeAvail, format);

										if (sizef.Width > sizeAvail.Width)
										{
											return new ToolTipControlInfo(row, manager.Action.Name);
										}
									}
								}
							}
						}
						finally
						{
							this.ViewInfo.GInfo.ReleaseGraphics();
						}
					}
					else if (hit.HitInfoType == HitInfoType.Cell)
					{
						this.ViewInfo.GInfo.AddGraphics(null);
						try
						{
							RowInfo row = this.ViewInfo.GetRowInfoByPoint(point);
							if (row != null)
							{
								EnvironmentTree tree = this.TreeList as EnvironmentTree;
								foreach (var x in tree.PaintTreeListNodeInfos)
								{
									// Each link marker is a 6×6 square centred on endP.X, 2 px
									// below endP if the link points down and 2 px above it
									// otherwise. For example, endP (100,50) with startP.Y 20 gives
									// the rectangle (97,52,6,6). CheckMouseCursor uses the same
									// geometry, so the tooltip and the cursor react to the same
									// area.
									Rectangle rect;
									if (x.endP.Y > x.startP.Y)
										rect = new Rectangle(x.endP.X - 3, x.endP.Y + 2, 6, 6);
									else
										rect = new Rectangle(x.endP.X - 3, x.endP.Y - 6 - 2, 6, 6);

									if (rect.Contains(point))
									{
										ActionManager oldManager = x.linkNodeInfo.sourceNode.Tag as ActionManager;
										// The tip text is the source action's name and a colon if
										// that name is not empty, then the link text, then the
										// direction's display name. The display name depends on
										// whether the source action is in the document.
										String text = "";
										if (!String.IsNullOrEmpty(oldManager.Action.Name))
											text = oldManager.Action.Name + ": ";
										text += x.linkNodeInfo.Text;
										bool isInDocument = (this.TreeList as EnvironmentTree).EnvironmentHost.IsActionInDocument(oldManager.Action);
										text += " " + ActionReferenceTypeConverter.NameToDisplayName(x.linkNodeInfo.Direction.Direction, isInDocument);
										return new ToolTipControlInfo(row, text);
									}
								}
							}
						}
						finally
						{
							this.ViewInfo.GInfo.ReleaseGraphics();
						}
					}
				}
				return info;
			}
			protected override void CheckMouseCursor(TreeListHitTest ht)
			{
				// setted stays true when no branch picks a cursor, and then the tree's own cursor
				// is applied at the end.
				bool setted = true;
				if (ht.HitInfoType == HitInfoType.ColumnEdge)
				{
					// With the indicator collapsed, a column edge within IndicatorWidth + 2 px of
					// the left edge gets no resize cursor. MouseDown uses the same test, so the
					// cursor matches what a press would do.
					if (!(this.TreeList as EnvironmentTree).IndicatorCollapsed || ht.MousePoint.X > this.TreeList.IndicatorWidth + 2)
					{
						Cursor.Current = Cursors.SizeWE;
						setted = false;
					}
				}
				else
					if (ht.HitInfoType == HitInfoType.RowIndicatorEdge && this.CanResizeNodes)
					{
						Cursor.Current = Cursors.SizeNS;
						setted = false;
					}
					else if (ht.HitInfoType == HitInfoType.Cell)
					{
						EnvironmentTree tree = this.TreeList as EnvironmentTree;
						// In the first column of a node whose ActionManager is editable as text,
						// the I-beam shows only past the indent of FullIndent × 16 px measured
						// from the cell's left. For example, FullIndent 2 gives 32 px. The early
						// return skips the default-cursor reset, so inside the indent the cursor
						// is left unchanged.
						if (ht.Column.AbsoluteIndex == 0 && tree.EnvironmentHost.GetManager(ht.Node) is Design.ActionManager)
						{
							Design.ActionManager manager = (Design.ActionManager)tree.EnvironmentHost.GetManager(ht.Node);
							if (manager.ValueEditableAsText)
							{
								int indent = manager.Action.FullIndent * 16;

								if (ht.MousePoint.X - ht.MouseDest.X - indent > 0)
									Cursor.Current = Cursors.IBeam;

								return;
							}
						}
					}
					else
					{
						// Обработка перетаксивания связанного ноды
						EnvironmentTree tree = this.TreeList as EnvironmentTree;
						// During a link drag with a focused node, SizeNS marks a target that
						// CanLinkActionNodes accepts, and No marks any other target or empty
						// space.
						if (tree.NodeLinkMoving)
						{
							if (tree.FocusedNode != null)
							{
								if (ht.Node != null)
								{
									if (tree.CanLinkActionNodes(tree.FocusedNode, ht.Node))
										Cursor.Current = Cursors.SizeNS;
									else
										Cursor.Current = Cursors.No;
								}
								else
									Cursor.Current = Cursors.No;

								setted = false;
							}
						}
						else
						{
							// Обработка достижения с ноды курсора мыши
							foreach (var x in tree.PaintTreeListNodeInfos)
							{
								Rectangle rect;
								if (x.endP.Y > x.startP.Y)
									rect = new Rectangle(x.endP.X - 3, x.endP.Y + 2, 6, 6);
								else
									rect = new Rectangle(x.endP.X - 3, x.endP.Y - 6 - 2, 6, 6);

								// Hovering over a link marker shows SizeNS. The first match ends
								// the loop.
								if (rect.Contains(ht.MousePoint))
								{
									Cursor.Current = Cursors.SizeNS;
									setted = false;
									break;
								}
							}
						}
					}

				if (setted) 
					Cursor.Current = this.TreeList.Cursor;
			}
			/// <summary>
			/// Handles the press itself instead of calling the base. The right button opens the
			/// menu, and the left button stores the hit and point in Data for later states such as
			/// column sizing. Column-edge presses follow the same collapsed-indicator rule as the
			/// cursor.
			/// </summary>
			public override void MouseDown(MouseEventArgs e, TreeListHitTest ht)
			{
				if (e.Button == MouseButtons.Right)
					this.DoCheckShowMenu(ht);

				if ((e.Button & MouseButtons.Left) != MouseButtons.None)
				{
					this.Data.lastDownPoint = new Point(e.X, e.Y);
					this.Data.downHitTest = ht;
					if (this.CanFocusControl && this.Data.downHitTest.HitInfoType != HitInfoType.CustomizationForm && !this.TreeList.HasFocus)
					{
						this.TreeList.Focus();
					}
					this.CheckMouseCursor(this.Data.downHitTest);

					if (this.Data.downHitTest.HitInfoType == HitInfoType.Column ||
						this.Data.downHitTest.HitInfoType == HitInfoType.CustomizationForm)
					{
						this.SetState(TreeListState.ColumnPressed);
					}
					else if (this.Data.downHitTest.HitInfoType == HitInfoType.ColumnButton)
					{
						this.SetState(TreeListState.ColumnButtonPressed);
					}
					else if (this.Data.downHitTest.HitInfoType == HitInfoType.StateImage ||
						   this.Data.downHitTest.HitInfoType == HitInfoType.Row ||
						   this.Data.downHitTest.HitInfoType == HitInfoType.RowIndicator ||
						   this.Data.downHitTest.HitInfoType == HitInfoType.SelectImage ||
						   this.Data.downHitTest.HitInfoType == HitInfoType.Cell ||
						   this.Data.downHitTest.HitInfoType == HitInfoType.RowFooter ||
						   this.Data.downHitTest.HitInfoType == HitInfoType.RowPreview)
					{
						// Selection is read before OnPressNode because the press can change it.
						// The context commands are rebuilt and the toolbars updated only when the
						// pressed node was already selected.
						bool wasSelected = false;
						if (TreeList.Selection.Contains(this.Data.downHitTest.Node))
						{
							wasSelected = true;
						}
						this.OnPressNode();
						if (wasSelected)
						{
							EnvironmentTree tree = this.TreeList as EnvironmentTree;
							EnvironmentHost host = tree.EnvironmentHost;
							var commands = host.GetContextCommands();
							host.CommandsManager.UpdateToolBars(commands);
						}
					}
					else if (this.Data.downHitTest.HitInfoType == HitInfoType.ColumnEdge)
					{
						if (!(this.TreeList as EnvironmentTree).IndicatorCollapsed || ht.MousePoint.X > this.TreeList.IndicatorWidth + 2)
						{
							this.SetState(TreeListState.ColumnSizing);
						}
					}
					else if (this.Data.downHitTest.HitInfoType == HitInfoType.RowIndicatorEdge && this.CanResizeNodes)
					{
						this.SetState(TreeListState.NodeSizing);
					}
					else if (this.Data.downHitTest.HitInfoType == HitInfoType.Button)
					{
						this.OnExpandNode(this.Data.downHitTest.RowInfo.Node);
					}
				}
			}
			/// <summary>
			/// Releasing the mouse or leaving the control always ends any link move.
			/// </summary>
			public override void MouseUp(MouseEventArgs e, TreeListHitTest ht)
			{
				this.nodeLinkMoving = false;
				base.MouseUp(e, ht);
			}

			public override void MouseLeave()
			{
				this.nodeLinkMoving = false;
				base.MouseLeave();
			}
		}

		internal class EnvironmentTreeEditingState : DevExpress.XtraTreeList.Handler.TreeListHandler.EditingState
		{
			public EnvironmentTreeEditingState(TreeListHandler handler) : base(handler) { }

			/// <summary>
			/// Unlike the regular state, this only sets the column-edge and row-edge resize
			/// cursors. Cells and links keep the tree's cursor.
			/// </summary>
			protected override void CheckMouseCursor(TreeListHitTest ht)
			{
				bool setted = true;
				if (ht.HitInfoType == HitInfoType.ColumnEdge)
				{
					if (!(this.TreeList as EnvironmentTree).IndicatorCollapsed || ht.MousePoint.X > this.TreeList.IndicatorWidth + 2)
					{
						Cursor.Current = Cursors.SizeWE;
						setted = false;
					}
				}
				if (ht.HitInfoType == HitInfoType.RowIndicatorEdge && this.CanResizeNodes)
				{
					Cursor.Current = Cursors.SizeNS;
					setted = false;
				}

				if (setted) Cursor.Current = this.TreeList.Cursor;
			}

			/// <summary>
			/// Uses the same press routing as the regular state, but pressing an already-selected
			/// node does not refresh the toolbars.
			/// </summary>
			public override void MouseDown(MouseEventArgs e, TreeListHitTest ht)
			{
				if (e.Button == MouseButtons.Right)
					this.DoCheckShowMenu(ht);

				if ((e.Button & MouseButtons.Left) != MouseButtons.None)
				{
					this.Data.lastDownPoint = new Point(e.X, e.Y);
					this.Data.downHitTest = ht;
					if (this.CanFocusControl && this.Data.downHitTest.HitInfoType != HitInfoType.CustomizationForm && !this.TreeList.HasFocus)
					{
						this.TreeList.Focus();
					}
					this.CheckMouseCursor(this.Data.downHitTest);
					if (this.Data.downHitTest.HitInfoType == HitInfoType.Column ||
						this.Data.downHitTest.HitInfoType == HitInfoType.CustomizationForm)
					{
						this.SetState(TreeListState.ColumnPressed);
					}
					else if (this.Data.downHitTest.HitInfoType == HitInfoType.ColumnButton)
					{
						this.SetState(TreeListState.ColumnButtonPressed);
					}
					else if (this.Data.downHitTest.HitInfoType == HitInfoType.StateImage ||
						this.Data.downHitTest.HitInfoType == HitInfoType.Row ||
						this.Data.downHitTest.HitInfoType == HitInfoType.RowIndicator ||
						this.Data.downHitTest.HitInfoType == HitInfoType.SelectImage ||
						this.Data.downHitTest.HitInfoType == HitInfoType.Cell ||
						this.Data.downHitTest.HitInfoType == HitInfoType.RowFooter ||
						this.Data.downHitTest.HitInfoType == HitInfoType.RowPreview)
					{
						this.OnPressNode();
					}
					else if (this.Data.downHitTest.HitInfoType == HitInfoType.ColumnEdge)
					{
						if (!(this.TreeList as EnvironmentTree).IndicatorCollapsed || ht.MousePoint.X > this.TreeList.IndicatorWidth + 2)
						{
							this.SetState(TreeListState.ColumnSizing);
						}
					}
					else if (this.Data.downHitTest.HitInfoType == HitInfoType.RowIndicatorEdge && this.CanResizeNodes)
					{
						this.SetState(TreeListState.NodeSizing);
					}
					else if (this.Data.downHitTest.HitInfoType == HitInfoType.Button)
					{
						this.OnExpandNode(this.Data.downHitTest.RowInfo.Node);
					}
				}
			}
		}
	}
}
