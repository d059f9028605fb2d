using System;
using System.Windows.Forms;
using System.Drawing;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// Контроллер прикрепления к границам родителя
	/// </summary>
	public class AnchorController{
		#region Fields

		/// <summary>
		/// Признаки прикрепления контрола к соответствующим сторонам родителя
		/// </summary>
		public bool Top, Left, Right, Bottom;
		
		private System.Windows.Forms.Control control;
		private System.Windows.Forms.Control parentControl = null;
		// исходный размер родителя
		private Size parentOldSize;
		// исходные положение и размер контрола
		private Point controlStartPoint;
		private Size controlOldSize;
		// последний размер родительского контрола (для определения
		// случая, когда присланное событие фиктивно - без изменения размеров)
		private Size lastResizeParentSize;
		// метод BeginManualResize включает этот флаг
		// он означает, что при следующем изменении размера контрола
		// надо сохранить его положение и размер
		private bool manualResize = false;
		#endregion
	
		
		#region Properties

		//свойство Control
		//при установке контроллер подписывается на смену родителя
		//контрола и таким образом знает, с каким контролом работать
		public System.Windows.Forms.Control Control{
			get{ return control;}
			set{
				// Handlers are detached from the previous control first, so reassigning never
				// leaves a stale control moving with the parent.
				if(control!=null){
					control.ParentChanged-=new EventHandler(control_ParentChanged);
					control.Resize-=new EventHandler(control_Resize);
				}
				control=value;
				if(value != null)
					control.ParentChanged+=new EventHandler(control_ParentChanged);
			}
		}
		#endregion

		public void Dispose()
		{
			if(control!=null)
			{
				control.ParentChanged-=new EventHandler(control_ParentChanged);
				control.Resize-=new EventHandler(control_Resize);
				control = null;
			}
			if(parentControl!=null)
				parentControl.Resize-=new EventHandler(Parent_Resize);
		}

        /// <summary>
        /// Инициализация событий для синхронизации положений (внутренний метод)
        /// </summary>
		public void InitConnection()
		{
			// Removing before adding keeps exactly one Resize subscription, however many times the
			// parent changes.
			control.Resize-=new EventHandler(control_Resize);
			control.Resize+=new EventHandler(control_Resize);

            // The old parent is unhooked before the new one is read, otherwise a former parent's
            // resizes would still move this control.
            if(parentControl!=null)
    			parentControl.Resize-=new EventHandler(Parent_Resize);

			parentControl= control.Parent;

			if(parentControl!=null)
			{
				parentControl.Resize+=new EventHandler(Parent_Resize);

				//особо обрабатывается случай, когда родитель реализует IAnchorHost:
				//исходным размером родителя считается его ADesignSize
				if (parentControl is IAnchorHost)
				{
                    // The control's start point and size are recorded here for every parent;
                    // later changes made elsewhere come from control_Resize.
                    IAnchorHost parentAsAdv = parentControl as IAnchorHost;
					controlStartPoint = control.Location;
					parentOldSize = parentAsAdv.ADesignSize;
					controlOldSize = control.Size;
				}
				else
				{
					controlStartPoint = control.Location;
					controlOldSize = control.Size;
					parentOldSize = parentControl.ClientSize;
				}
			}
		}

		#region Handlers
		private void control_ParentChanged(object sender, EventArgs e)
		{
			//запоминаем положение и размер так, будто это было отдельное событие
			InitConnection();
		}

		// обработчик изменения размера любого из родителей
		private void Parent_Resize(object sender, EventArgs e)	{
			// The control may already be detached or disposed while the old parent still raises
			// Resize.
			if(control==null || control.Parent==null)
				return;
			// Resize can fire with an unchanged size; skipping it avoids re-applying the same
			// offsets.
			if(control.Parent.Size==lastResizeParentSize)
				return;
			lastResizeParentSize=control.Parent.Size;

			// Unhooked while moving the control, so these programmatic changes are not recorded as
			// a new baseline in control_Resize.
			control.Resize-=new EventHandler(control_Resize);

			// Offsets are always computed from the design-time baseline, not the current layout,
			// so repeated resizes do not accumulate error.
			Point point = controlStartPoint;
			Size  size  = parentOldSize;

			// Учет рамки и панели меню формы на Windows CE
			if(parentControl is Form){
				Form parentControl2 = control.Parent as Form;
				if(FormStack.OSVersion=="CE")
				{
					// разница между полным и клиентским размером формы,
					// при наличии меню добавляется его высота
					int height_diff = parentControl2.Size.Height-parentControl2.ClientSize.Height + 1;

					if(parentControl2.Menu!=null)
                        height_diff+=23;

					if(height_diff>0 ){
						// исходный размер родителя и положение контрола
						// корректируются на эту разницу
						size  = new Size(parentControl2.ADesignSize.Width, parentControl2.ADesignSize.Height + height_diff);
						point = new Point(controlStartPoint.X, controlStartPoint.Y + height_diff);
					}
				}
			}

			control.Location=point;

			// если контрол закреплен сверху и снизу сразу:
			//		увеличивается его высота на изменение высоты родителя
			// если контрол закреплен снизу только:
			//		сдвигается на величину увеличения

			if(Top && Bottom){
				// Верх = Низ, высота подвинулась на разницу
				int difference = parentControl.ClientSize.Height-size.Height;
				// Anchored top and bottom: the height grows by the parent's growth, e.g. a
				// baseline of 100 with the parent 40 taller gives 140.
				control.Height=controlOldSize.Height+difference;
			}else if(!Top && Bottom){
				// верх не закреплен, низ закреплен... верх подвинулся вслед за низом
				int difference = parentControl.ClientSize.Height-size.Height;
				// Anchored only to the bottom: the control keeps its height and moves down by the
				// parent's growth.
				control.Top=point.Y+difference;
			}

			if(Left && Right){
				// левая сторона = правая сторона, ширина двигается
				int difference = parentControl.ClientSize.Width-size.Width;
				control.Width=controlOldSize.Width+difference;
			}else if(!Left && Right){
				// Левая сторона не закреплена, правая закреплена, левая смещается
				int difference = parentControl.ClientSize.Width-size.Width;
				control.Left=point.X+difference;
			}

			// Re-hooked only after all moves, so only changes made elsewhere update the baseline.
			control.Resize+=new EventHandler(control_Resize);
		}

		// обработчик изменения размера контрола
		private void control_Resize(object sender, EventArgs e){
			if(parentControl!=null)
				if(manualResize || !(parentControl is Form)){
					manualResize = false;
					controlOldSize =	control.Size;
					controlStartPoint = control.Location;
				}
		}
		#endregion

		/// <summary>
		/// Call before resizing the control in code so that its new bounds become the anchor
		/// baseline.
		/// </summary>
		public void BeginManualResize(){ manualResize = true; }
	}
}
