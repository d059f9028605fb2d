using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using Xunit;

namespace Enterprise.Tests
{
	/// <summary>
	/// 154's Android text box (InnerTextBox, over ViewWrapper) on a form of the client's launcher, as Android drives it
	/// over the Mono.Android stand-in: its keys reach the form's code.
	/// </summary>
	public class AndroidTextBoxTests
	{
		class Launcher : LauncherActivity
		{
			public void Create() => OnCreate(null);
		}

		class KeyForm : FormControl
		{
			public Keycode? Key;

			public KeyForm(Context context) : base(context) { }

			public override bool DispatchKeyEvent(KeyEvent e)
			{
				Key = e.KeyCode;
				return true;
			}
		}

		/// <summary>
		/// The device's Enter key (FormOptions.EnterKey) reaches the box's KeyDown as Enter, and a handler that takes it
		/// ends it there (or answers by its RealActionHandled); the soft keyboard's Done comes as Enter too, and when the
		/// box's handlers leave it, it goes on to the form on top.
		/// </summary>
		[Fact]
		public void EnterKeyAndDone_ReachKeyDownAsEnter_DoneLeftGoesOnToTheForm()
		{
			var activity = new Launcher();
			activity.Create();
			var form = new KeyForm(activity);
			try
			{
				form.Show();
				FormOptions.EnterKey = Keycode.F9;
				var box = new InnerTextBox(activity) { ImeSubmitActivityIfNotHandled = true };
				Keycode? got = null;
				bool take = true;
				bool? acted = null;
				box.KeyDown += (sender, e) =>
				{
					got = e.KeyCode;
					e.Handled = take;
					e.RealActionHandled = acted;
				};

				Assert.True(box.OnKeyDown(Keycode.F9, new KeyEvent(KeyEventActions.Down, Keycode.F9)));
				Assert.Equal(Keycode.Enter, got);
				box.OnEditorAction(ImeAction.Done);
				Assert.Null(form.Key);
				acted = false;
				Assert.False(box.OnKeyDown(Keycode.Enter, new KeyEvent(KeyEventActions.Down, Keycode.Enter)));

				take = false;
				got = null;
				box.OnEditorAction(ImeAction.Done);
				Assert.Equal(Keycode.Enter, got);
				Assert.Equal(Keycode.Enter, form.Key);
			}
			finally
			{
				FormOptions.EnterKey = Keycode.Unknown;
				form.Close();
				FormStack.OwnerForm = null;
			}
		}
	}
}
