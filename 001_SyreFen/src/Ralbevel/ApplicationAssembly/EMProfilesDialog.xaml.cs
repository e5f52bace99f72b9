/*
 * A dialog window that loads its layout from a packed markup resource and binds that layout's
 * named elements to fields. The constructor calls InitializeComponent. During loading, the
 * framework calls Connect once per named element. Connect stores each element in its field and
 * attaches handlers for the header drag, the minimize button and the two close buttons. Dragging
 * the header moves the window, and minimizing it also minimizes its owner.
 */
namespace Ralbevel.ApplicationAssembly
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;

	public class EMProfilesDialog : Window, System.Windows.Markup.IComponentConnector
	{
		internal EMProfilesDialog Window;
		internal Grid LayoutRoot;
		internal Border shadow;
		internal Grid gridHeader;
		internal Image imgHeaderLogo;
		internal Grid gridHeaderText;
		internal TextBlock txtHeaderCompany;
		internal TextBlock txtHeaderProduct;
		internal TextBlock txtHeaderInformation;
		internal StackPanel stackButtons;
		internal Button btnMinimize;
		internal Button btnClose;
		internal Grid gridMain;
		internal Grid gridHolder;
		internal Border borderStart;
		internal TextBlock txtUpdateStatus;
		internal Button btnDownloadProfiles;
		internal Button btnCloseUpdate;
		internal System.Windows.Controls.Primitives.ToggleButton btnKey;
		internal System.Windows.Controls.Primitives.ToggleButton btnMessage;
		/// <summary>
		/// Set on the first InitializeComponent call so the markup is loaded at most once per
		/// instance.
		/// </summary>
		private bool _contentLoaded;

		public EMProfilesDialog(Window owner, int demodays, int trialdays)
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Pressing the left button on the header drags the whole window; DragMove needs the left
		/// button held down, which this event ensures.
		/// </summary>
		private void gridHeader_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			base.DragMove();
		}

		private void btnMinimize_Click(object sender, RoutedEventArgs e)
		{
			base.WindowState = WindowState.Minimized;
			// Owner is null when the dialog has no owner window, so only an existing owner is
			// minimized along with it.
			if (base.Owner != null)
			{
				base.Owner.WindowState = WindowState.Minimized;
			}
		}

		private void btnClose_Click(object sender, RoutedEventArgs e)
		{
			base.Close();
		}

		/// <summary>
		/// Later calls return at once; LoadComponent parses the relative resource and calls Connect
		/// for each named element before returning.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode, System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0"), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void InitializeComponent()
		{
			if (this._contentLoaded)
			{
				return;
			}
			this._contentLoaded = true;
			System.Uri resourceLocator = new System.Uri("/PhotoMizer3;component/emprofilesdialog.xaml", System.UriKind.Relative);

			Application.LoadComponent(this, resourceLocator);
		}

		[System.Diagnostics.DebuggerNonUserCode, System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0"), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
		{
			// Each id matches one named element in the markup, and each case casts target to its
			// field's type, so a markup element of another type throws InvalidCastException here.
			switch (connectionId)
			{
			case 1:
				this.Window = (EMProfilesDialog)target;
				return;
			case 2:
				this.LayoutRoot = (Grid)target;
				return;
			case 3:
				this.shadow = (Border)target;
				return;
			case 4:
				this.gridHeader = (Grid)target;
				this.gridHeader.MouseLeftButtonDown += new MouseButtonEventHandler(this.gridHeader_MouseLeftButtonDown);
				return;
			case 5:
				this.imgHeaderLogo = (Image)target;
				return;
			case 6:
				this.gridHeaderText = (Grid)target;
				return;
			case 7:
				this.txtHeaderCompany = (TextBlock)target;
				return;
			case 8:
				this.txtHeaderProduct = (TextBlock)target;
				return;
			case 9:
				this.txtHeaderInformation = (TextBlock)target;
				return;
			case 10:
				this.stackButtons = (StackPanel)target;
				return;
			case 11:
				this.btnMinimize = (Button)target;
				this.btnMinimize.Click += new RoutedEventHandler(this.btnMinimize_Click);
				return;
			case 12:
				this.btnClose = (Button)target;
				this.btnClose.Click += new RoutedEventHandler(this.btnClose_Click);
				return;
			case 13:
				this.gridMain = (Grid)target;
				return;
			case 14:
				this.gridHolder = (Grid)target;
				return;
			case 15:
				this.borderStart = (Border)target;
				return;
			case 16:
				this.txtUpdateStatus = (TextBlock)target;
				return;
			case 17:
				this.btnDownloadProfiles = (Button)target;
				return;
			case 18:
				this.btnCloseUpdate = (Button)target;
				// This button shares btnClose's handler, so either button closes the dialog.
				this.btnCloseUpdate.Click += new RoutedEventHandler(this.btnClose_Click);
				return;
			case 19:
				this.btnKey = (System.Windows.Controls.Primitives.ToggleButton)target;
				return;
			case 20:
				this.btnMessage = (System.Windows.Controls.Primitives.ToggleButton)target;
				return;
			}
			// An id with no case above reaches this line and only marks the content as loaded.
			this._contentLoaded = true;
		}
	}
}
