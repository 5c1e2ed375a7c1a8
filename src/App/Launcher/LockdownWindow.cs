/*
 * Hosts a WPF tool view that applies the tweaks that are both enabled and modified, one after
 * another, and reports each step in a tree-shaped log. Construction loads the markup, binds the
 * log tree to logItems and tries to enable two privileges on the process token. If that fails, the
 * enable checkbox is locked off. ApplyTweaks, started by the apply button or SetCheckedAndApply,
 * can first run a WMI step, then validates and applies each tweak, advancing the progress bar and
 * checking the cancel button between steps. Every log write goes through AddLogEntry, which moves
 * to the UI thread and lets InsertLogEntry merge repeated steps and nest detail entries under
 * them.
 */
namespace App.Launcher
{
	using System;
	using System.Diagnostics;
	using System.Threading;
	using System.Threading.Tasks;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.IO;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Documents;
	using System.Windows.Media.Imaging;
	using System.Management;

	using RenmeRen.Data;
	using RenmeRen.Settings;
	using RenmeRen.Logging;
	using RenmeRen.Windows.Common.Helpers;
	using RenmeRen.Windows.Interop;
	using RenmeRen.Windows.Interop.Structs;
	using RenmeRen.Windows.UI.Controls.Dialogs;
	using RenmeRen.Windows.UI.Helpers;
	using RenmeRen.Windows.Lockdown.Tweaks;
	using RenmeRen.Windows.UI.Controls;

	using MessageBox = RenmeRen.Windows.UI.Controls.Dialogs.MessageBox;

	public sealed class LockdownWindow : ToolControl, System.Windows.Markup.IComponentConnector
	{
		/// <summary>
		/// Combined with TokenQuery when the token is opened, giving the access mask 0x20 | 0x08 =
		/// 0x28.
		/// </summary>
		private const uint TokenAdjustPrivileges	= 0x0020;
		private const uint TokenQuery				= 0x0008;
		/// <summary>
		/// Written into each TOKEN_PRIVILEGES.Attributes so that AdjustTokenPrivileges turns the
		/// privilege on.
		/// </summary>
		private const uint PrivilegeEnabled			= 0x0002;

		/// <summary>
		/// Stays null until the first run that has tweaks to apply, and is replaced by a new source
		/// on each such run. The cancel handler therefore uses a null-conditional call.
		/// </summary>
		System.Threading.CancellationTokenSource cancellationSource;

		internal System.Windows.Documents.Hyperlink helpLink;
		internal System.Windows.Documents.Hyperlink docsLink;
		internal RenmeRen.Windows.UI.Controls.Button applyButton;
		internal RenmeRen.Windows.UI.Controls.Button cancelButton;
		internal RenmeRen.Windows.UI.Controls.CheckBox enableCheckBox;
		internal System.Windows.Controls.Grid progressPanel;
		internal Telerik.Windows.Controls.RadProgressBar progressBar;
		internal System.Windows.Controls.TextBlock statusText;
		internal RenmeRen.Windows.UI.Controls.TreeView logTree;

		/// <summary>
		/// Makes InitializeComponent load the markup only once, even if it is called again.
		/// </summary>
		private bool _contentLoaded;

		public LockdownWindow()
		{
			// Must run first, because the control fields used below are assigned only when Connect
			// runs during loading.
			InitializeComponent();

			SetTitle( LockdownText.xj() );
			SetCustomTitle( LockdownText.wx() );
			base.Icon = new BitmapImage( new System.Uri( StringLookup.GetString(-1748918124) ) );

			// The field initializer has already created the collection, so the tree binds to that
			// instance. Later Add and Clear calls on it show up in the tree.
			this.logTree.ItemsSource = GetLogItems();

			// Starts checked. EnablePrivileges may then clear and disable the box if adjusting the
			// token throws.
			this.enableCheckBox.IsChecked = true;

			EnablePrivileges();
		}

		public ObservableCollection<RenmeRen.Data.PublishLogInfo> GetLogItems()
		{ return logItems; }

		public void SetLogItems( ObservableCollection<RenmeRen.Data.PublishLogInfo> items )
		{ this.logItems = items; }

		/// <summary>
		/// Filled and cleared by the apply run. Entries are also mutated in place (Type, SubItems)
		/// to update their display.
		/// </summary>
		ObservableCollection<RenmeRen.Data.PublishLogInfo> logItems = new ObservableCollection<RenmeRen.Data.PublishLogInfo>();

		#region utility

		/// <summary>
		/// Opens the current process token, looks up two privileges by name and enables each
		/// through its own one-entry TOKEN_PRIVILEGES structure.
		/// </summary>
		private void EnablePrivileges()
		{
			#region 令牌
			try
			{
				IntPtr tokenHandle;

				Methods.OpenProcessToken( Methods.GetCurrentProcess(), TokenAdjustPrivileges | TokenQuery, out tokenHandle );

				LUID firstLuid = new LUID();
				Methods.LookupPrivilegeValue( null, StringLookup.GetString(-1748918066), ref firstLuid );

				LUID secondLuid = new LUID();
				Methods.LookupPrivilegeValue( null, StringLookup.GetString(-1748918059), ref secondLuid );

				TOKEN_PRIVILEGES firstPrivileges = new TOKEN_PRIVILEGES();
				firstPrivileges.PrivilegeCount = 1;
				firstPrivileges.Attributes = PrivilegeEnabled;
				firstPrivileges.Luid = firstLuid;

				TOKEN_PRIVILEGES secondPrivileges = new TOKEN_PRIVILEGES();
				secondPrivileges.PrivilegeCount = 1;
				secondPrivileges.Attributes = PrivilegeEnabled;
				secondPrivileges.Luid = secondLuid;

				// The privileges are adjusted in two separate calls, each passing a structure with
				// PrivilegeCount 1.
				Methods.AdjustTokenPrivileges( tokenHandle, false, ref firstPrivileges, 1024, IntPtr.Zero, IntPtr.Zero );

				Methods.AdjustTokenPrivileges( tokenHandle, false, ref secondPrivileges, 1024, IntPtr.Zero, IntPtr.Zero );
				Methods.CloseHandle( tokenHandle );
			}
			catch( Exception e )
			{
				// An exception anywhere in the token work turns the prerequisite step off for this
				// window. The message becomes the checkbox tooltip so the user can see why.
				this.enableCheckBox.IsChecked = false;
				this.enableCheckBox.ToolTip = e.Message;
				this.enableCheckBox.IsEnabled = false;
			}
			#endregion
		}

		/// <summary>
		/// Shown after a command-line import; applies at once when the apply switch was given.
		/// </summary>
		public void SelectResetTab( bool apply )
		{
			if ( apply )
				SetCheckedAndApply( apply );
		}

		/// <summary>
		/// Calls the click handler directly with this window as sender. Because the handler is
		/// async void, this returns at the handler's first await, before the run finishes.
		/// </summary>
		public void SetCheckedAndApply( bool value )
		{
			this.enableCheckBox.IsChecked	= value;
			ApplyTweaks( this, null );
		}

		/// <summary>
		/// Runs one apply pass: it clears the log, counts the selected tweaks, optionally runs the
		/// setting and setup steps, then validates and applies each tweak. A completion entry is
		/// added unless the run was cancelled.
		/// </summary>
		private async void ApplyTweaks( object sender, RoutedEventArgs e )
		{
			GetLogItems().Clear();

			this.cancelButton.IsEnabled	= true;

			// The confirmation is shown only to admin users, and any answer other than Yes ends
			// the run before anything changes. By then the log is already cleared and the cancel
			// button enabled.
			if ( MainDialogController.MainWindow.AppIdentity.IsAdmin &&
				MessageBox.Show( MainDialogController.MainWindow, RenmeRen.SharedResources.Strings.Common.strWarning, LockdownText.xh(), MessageBoxButton.YesNoCancel, MessageBoxImage.Warning, DialogTitleBackgroundBrushes.Yellow ) != MessageBoxResult.Yes )
				return;

			Task<bool>			prerequisiteTask;
			string				prerequisiteError = string.Empty;

			// The filter is lazy. Count(), the foreach loop and each Validate call all enumerate
			// Tweak.AvailableTweaks again.
			var selectedTweaks = Tweak.AvailableTweaks.Where( item => item.IsEnabled && item.IsModified );
			int currentIndex	= 0;
			int tweakCount	= selectedTweaks.Count();

			if ( tweakCount == 0 )
			{
				AddLogEntry( PublishLogInfo.CreateNew( null, LockdownText.xa(), PublishLogType.Information, null ) );
				return ;
			}

			this.cancellationSource			= new System.Threading.CancellationTokenSource();
			this.applyButton.Visibility		= Visibility.Hidden;
			this.cancelButton.Visibility	= Visibility.Visible;
			this.progressPanel.Visibility	= Visibility.Visible;
			// Each tweak is worth two units and the prerequisite step adds two more. For example,
			// three tweaks with the box checked give a Maximum of 8, and the bar sits at 6 after
			// the third tweak.
			this.progressBar.Maximum		= tweakCount * 2d;

			bool hasErrors					= false;

			try
			{
				if ( this.enableCheckBox.IsChecked == true )
				{
					this.progressBar.Maximum += 2;
					if ( !IsSettingEnabled() )
					{
						if ( MessageBox.Show( MainDialogController.MainWindow, RenmeRen.SharedResources.Strings.Common.strWarning, LockdownText.xm(), MessageBoxButton.YesNoCancel, MessageBoxImage.Warning, DialogTitleBackgroundBrushes.Yellow ) != MessageBoxResult.Yes )
						{
							// Declining the prompt is treated as a cancellation, so the cancelled
							// path below resets pending items and adds the cancelled notice.
							cancellationSource.Cancel();
							cancellationSource.Token.ThrowIfCancellationRequested();
						}

						if ( !EnableSetting() )
						{
							hasErrors = true;
							AddLogEntry( new PublishLogInfo() { Step = StringLookup.GetString(-1748914616), Text = LockdownText.xl(), Type = PublishLogType.Error, Icon = new System.Uri(StringLookup.GetString(-1748914595) ) } );
							// Although this returns early, the finally block still runs. Because
							// hasErrors is set, it adds the failure notice and restores the
							// buttons.
							return;
						}
					}
					PublishLogInfo item = new PublishLogInfo() { Step = StringLookup.GetString(-1748914616), Text = LockdownText.xf(), Type = PublishLogType.Process, Icon = new System.Uri(StringLookup.GetString(-1748914595) ) };
					AddLogEntry( item );

					// The WMI call runs on a worker thread so the UI stays responsive. The out
					// value lands in prerequisiteError before the await completes.
					prerequisiteTask = Task.Run( ()=> RunSetupMethod( out prerequisiteError ) );
					if ( await prerequisiteTask == false )
					{
						item.Type = PublishLogType.Error;

						// RunSetupMethod can return false with a null error when the call succeeds
						// but reports a nonzero code. In that case only the item itself is marked
						// as an error.
						if ( !String.IsNullOrEmpty( prerequisiteError ) )
						{
							AddLogEntry( PublishLogInfo.CreateNew( null, prerequisiteError, PublishLogType.Error, null ) );
						}
					}
					else
						item.Type = PublishLogType.Warning;

					// Adding the same item again matches it by Step and Text. This keeps its new
					// Type and marks any entries after it as Unknown.
					AddLogEntry( item );
				}

				// A cancel pressed during the prerequisite step takes effect here, before any
				// tweak is touched.
				cancellationSource.Token.ThrowIfCancellationRequested();

				foreach( var tweak in selectedTweaks )
				{
					this.statusText.Text	= String.Format( LockdownText.xk(), ++currentIndex, tweakCount );

					var stepEntry		= new PublishLogInfo();
					stepEntry.Step		= tweak.Name;
					stepEntry.Text		= tweak.Name;
					stepEntry.Type		= PublishLogType.Process;
					stepEntry.Icon		= (tweak.Scope==TweakScope.User)?new System.Uri(StringLookup.GetString(-1748917779)):new System.Uri(StringLookup.GetString(-1748917965));
					AddLogEntry( stepEntry );

					try
					{
						string validationError;

						#region validate
						validationError			= tweak.Validate( selectedTweaks );

						if ( !String.IsNullOrEmpty( validationError ) )
						{
							hasErrors		= true;

							AddLogEntry( PublishLogInfo.CreateNew( null, validationError, PublishLogType.Error, null ) );
							// The continue still runs the finally block below, so the progress bar
							// advances. It skips the second AddLogEntry for stepEntry.
							continue;
						}
						#endregion

						#region apply tweak
						tweak.Apply();
						// Reloads the tweak's value after applying it, then raises a change
						// notification so bound views refresh.
						tweak.LoadCurrentValue();

						tweak.OnPropertyChanged( StringLookup.GetString(-1748917998) );

						stepEntry.Type	= PublishLogType.Warning;
						#endregion
					}
					catch( Exception x )
					{
						hasErrors		= true;
						AddLogEntry( PublishLogInfo.CreateNew( null, x.Message, PublishLogType.Error, null ) );
						stepEntry.Type = PublishLogType.Error;
					}
					finally
					{
						// Sets an absolute value rather than adding to it. After tweak n the bar
						// always shows 2n, whether that tweak passed or failed.
						this.progressBar.SetValueSmooth( currentIndex * 2 );
					}

					AddLogEntry( stepEntry );

					// Cancellation is checked only between tweaks. A tweak already in Apply runs
					// to completion.
					cancellationSource.Token.ThrowIfCancellationRequested();
				}
			}
			catch( OperationCanceledException )
			{
				// Entries still marked Process never finished, so they are shown as Unknown
				// instead of in progress.
				foreach( var logItem in this.GetLogItems() )
				{
					if ( logItem.Type == PublishLogType.Process )
						logItem.Type = PublishLogType.Unknown;
				}

				#region Cancelled Notification
				AddLogEntry( PublishLogInfo.CreateNew( StringLookup.GetString(-1748917919), LockdownText.ww(), PublishLogType.Error, null ) );
				#endregion
			}
			catch( Exception )
			{
				// A failure outside a single tweak still makes the run fail.
				hasErrors = true;
			}
			finally
			{
				// A cancelled run adds no completion entry, does not offer a reboot and leaves the
				// progress bar where it stopped.
				if ( !this.cancellationSource.IsCancellationRequested )
				{
					this.progressBar.SetValueSmooth( this.progressBar.Maximum );

					if ( hasErrors )
					{
						#region Failed Notification
						AddLogEntry( PublishLogInfo.CreateNew( StringLookup.GetString(-1748917892), StringLookup.GetString(-1748917939) + LockdownText.wq(), PublishLogType.Error,
							StringLookup.GetString(-1748917926) ) );
						#endregion
					}
					else
					{
						#region Success Notification
						AddLogEntry( PublishLogInfo.CreateNew( StringLookup.GetString(-1748917892), StringLookup.GetString(-1748917939) + LockdownText.wp(), PublishLogType.Success,
							StringLookup.GetString(-1748918084) ) );
						#endregion


						// The reboot offer appears only after an error-free, uncancelled run. The
						// main window is closed before the reboot is requested.
						if ( MessageBox.Show( MainDialogController.MainWindow, LocalizedResources.GetLocalizedText13(), LockdownText.wu(),
							MessageBoxButton.YesNo, MessageBoxImage.Question, DialogTitleBackgroundBrushes.Blue ) == MessageBoxResult.Yes  )
						{
							Application.Current.MainWindow.Close();
							try
							{
								Windows.Reboot( true );
							}
							catch ( Exception x )
							{
								MessageBox.Error( x.Message, true );
							}
						}
					}
				}

				// Runs on every path that entered the try block, including the early return after
				// the setting step fails.
				this.applyButton.Visibility		= Visibility.Visible;
				this.cancelButton.Visibility	= Visibility.Hidden;
			}
		}

		/// <summary>
		/// Safe to call from any thread. A call from a worker thread blocks until the UI thread has
		/// inserted the entry.
		/// </summary>
		public void AddLogEntry( PublishLogInfo entry )
		{
			if( !this.Dispatcher.CheckAccess() )
			{
				 this.Dispatcher.Invoke( ()=>	InsertLogEntry( entry ) );
				 return ;
			}

			InsertLogEntry( entry );
		}

		/// <summary>
		/// Looks for the first existing entry with the same Step. Null Steps match each other, and
		/// a null-Step entry with no match falls back to the last item. A match with equal Text
		/// updates that entry's Type and marks later entries Unknown. A match with different Text
		/// becomes its parent and takes the child's Type if it was still Process. With no match,
		/// the entry is appended and a trailing Process item becomes Warning.
		/// </summary>
		private void InsertLogEntry( PublishLogInfo entry )
		{
			var existing = GetLogItems().FirstOrDefault( i=>i.Step == entry.Step );

			if ( existing == null && entry.Step == null)
				existing	= GetLogItems().LastOrDefault();

			if ( existing != null )
			{
				int previousIndex	= GetLogItems().IndexOf( existing );
				// Checks the entry just before the match. When the match is at index 0, Math.Max
				// clamps the index to 0, and the reference check then skips it.
				previousIndex--;
				previousIndex		= Math.Max( 0, previousIndex );
				if ( GetLogItems()[ previousIndex ] != existing && GetLogItems()[ previousIndex ] != null && GetLogItems()[ previousIndex ].Type == PublishLogType.Process )
				{
					GetLogItems()[ previousIndex ].Type = PublishLogType.Warning;
				}

				if ( entry.Text == existing.Text )
				{
					existing.Type	= entry.Type;

					for( int i = GetLogItems().IndexOf( existing ) + 1; i < GetLogItems().Count; i++ )
					{
						GetLogItems()[ i ].Type	= PublishLogType.Unknown;
					}
				}
				else
				{
					if ( existing.Type == PublishLogType.Process )
						existing.Type		= entry.Type;

					entry.BoldFont		= false;
					existing.SubItems.Add( entry );
				}
			}
			else
			{
				var item = GetLogItems().LastOrDefault();
				if ( item != null && item.Type == PublishLogType.Process )
					item.Type		= PublishLogType.Warning;

				GetLogItems().Add( entry );
			}

			// Keeps the newest entry in view after each insert.
			this.logTree.ScrollViewer.ScrollToEnd();
		}

		/// <summary>
		/// Returns true only when the registry value reads as integer 1. Any exception, including a
		/// failed cast, is logged and counts as not enabled.
		/// </summary>
		private bool IsSettingEnabled()
		{
			try
			{
				return (int)Registry.GetValue( Registry.LocalMachine, StringLookup.GetString(-1748918211), StringLookup.GetString(-1748918148) ) == 1;
			}
			catch( Exception x )
			{
				Logger.Log( StringLookup.GetString(-1748918204), StringLookup.GetString(-1748917376), x );
				return false;
			}
		}

		/// <summary>
		/// Calls a WMI class method with a true flag and the root of the system drive. For example,
		/// a system directory of C:\Windows\system32 gives "C:\". Only an exception makes this
		/// return false; the method's own result is not read.
		/// </summary>
		private bool EnableSetting()
		{
			try
			{
				string  systemRoot			= Path.GetPathRoot( System.Environment.SystemDirectory );
				ManagementScope scope               = new ManagementScope( StringLookup.GetString(-1748917353) );
				ManagementPath path                 = new ManagementPath( StringLookup.GetString(-1748917264) );
				ObjectGetOptions options            = new ObjectGetOptions();

				ManagementClass managementClass = new ManagementClass( scope, path, options );
				ManagementBaseObject parameters = managementClass.GetMethodParameters( StringLookup.GetString(-1748917308) );
				parameters[ StringLookup.GetString(-1748917289) ] = true;
				parameters[ StringLookup.GetString(-1748917447) ] = systemRoot;
				managementClass.InvokeMethod( StringLookup.GetString(-1748917308), parameters, null );

				return true;
			}
			catch( Exception x )
			{
				Logger.Log( StringLookup.GetString(-1748917451), StringLookup.GetString(-1748917403), x );
				return false;
			}
		}

		/// <summary>
		/// Calls another method on the same WMI class. It succeeds only when the returned field,
		/// cast to uint, is 0. On an exception, error receives the message and the result is false.
		/// </summary>
		private bool RunSetupMethod( out string error )
		{
			try
			{
				ManagementScope scope               = new ManagementScope( StringLookup.GetString(-1748917353) );
				ManagementPath path                 = new ManagementPath( StringLookup.GetString(-1748917264) );
				ObjectGetOptions options            = new ObjectGetOptions();

				ManagementClass managementClass = new ManagementClass( scope, path, options );
				ManagementBaseObject parameters = managementClass.GetMethodParameters( StringLookup.GetString(-1748917388) );
				parameters[ StringLookup.GetString(-1748917421) ] = LockdownText.xg();
				parameters[ StringLookup.GetString(-1748917599) ] = 12;
				parameters[ StringLookup.GetString(-1748917622) ] = 100;
				ManagementBaseObject result = managementClass.InvokeMethod( StringLookup.GetString(-1748917388), parameters, null );

				error						= null;
				return (uint)result[ StringLookup.GetString(-1748917606) ] == 0;
			}
			catch( Exception x )
			{
				error						= x.Message;
				return false;
			}
		}

		#endregion

		private void OnHelpLinkClick( object sender, RoutedEventArgs e)
		{
			// Opens a process through the shell helper, using the main window as owner.
			ShellHelper.LaunchProcess( MainDialogController.MainWindow, StringLookup.GetString(-1748917528), StringLookup.GetString(-1748917556), true );
		}

		private void OnDocsLinkClick( object sender, RoutedEventArgs e)
		{
			UriLauncher.OpenFileOrUri( LockdownText.xc() );
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent() {
			if (_contentLoaded) {
				return;
			}
			_contentLoaded = true;
			System.Uri resourceLocater = new System.Uri(StringLookup.GetString(-1748917551), System.UriKind.Relative);
			
			global::System.Windows.Application.LoadComponent(this, resourceLocater);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
			switch (connectionId)
			{
			case 1:
			helpLink = ((global::System.Windows.Documents.Hyperlink)(target));
			helpLink.Click += new System.Windows.RoutedEventHandler(this.OnHelpLinkClick);
			return;
			case 2:
			docsLink = ((global::System.Windows.Documents.Hyperlink)(target));
			docsLink.Click += new System.Windows.RoutedEventHandler(this.OnDocsLinkClick);
			return;
			case 3:
			applyButton = ((global::RenmeRen.Windows.UI.Controls.Button)(target));
			applyButton.Click += new System.Windows.RoutedEventHandler(this.ApplyTweaks);
			return;
			case 4:
			cancelButton = ((global::RenmeRen.Windows.UI.Controls.Button)(target));
			cancelButton.Click += new System.Windows.RoutedEventHandler(
			( o, e ) => {
					// The button disables itself so repeated clicks do nothing. The running pass
					// notices the request at its next cancellation check.
					this.cancelButton.IsEnabled	= false;
					cancellationSource?.Cancel();
				}
			);
			return;
			case 5:
			enableCheckBox = ((global::RenmeRen.Windows.UI.Controls.CheckBox)(target));
			return;
			case 6:
			progressPanel = ((global::System.Windows.Controls.Grid)(target));
			return;
			case 7:
			progressBar = ((global::Telerik.Windows.Controls.RadProgressBar)(target));
			return;
			case 8:
			statusText = ((global::System.Windows.Controls.TextBlock)(target));
			return;
			case 9:
			logTree = ((global::RenmeRen.Windows.UI.Controls.TreeView)(target));
			return;
			}
			this._contentLoaded = true;
		}
		
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		internal System.Delegate CreateEventDelegate(System.Type delegateType, string handler) {
			// Binds the named handler method on this instance to a delegate of the requested type.
			return global::System.Delegate.CreateDelegate(delegateType, this, handler);
		}
	}
}
