/*
 * Shows the speed-dial grid as a full-screen form: each level of the contact viewer's tree is laid
 * out into smartListView cells by planar position, and every empty slot points to one shared add
 * cell. PrePare runs once, from OnLoad or the first OnActivated, and creates the buffers, effects,
 * browse and moving states, menus and the browser subscriptions that redraw the grid when items or
 * thumbnails change. Clicks go to currentState, which either runs the selected cell's action or
 * drops the item being moved. Strokes and arrow keys swap pages or levels behind an animation
 * between captured images, or minimize the form. Nested Waiter timers end the context-menu wait
 * after ten seconds and auto-hide the form after the configured delay, while the child-dialog
 * flag, the wait flag and _appHasClosed decide when auto-hide is active and whether the next
 * activation plays the start-up effect.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using SmartControls;
using SmartControls.DataValue;

using SpeedDial.Controls;
using SpeedDial.DataValue;
using SpeedDial.Interfaces;
using SpeedDial.Model.Setting;
using SpeedDial.Shell.DataValue;
using SpeedDial.Shell.View;
using Microsoft.WindowsCE.Forms;
using PInvokeCS.Imaging;
using Microsoft.WindowsMobile.Forms;
using SpeedDial.QuickCommand;
using SpeedDial.QuickCommand.Menu;
using SpeedDial.QuickCommand.Menu.DataValue;
using SpeedDial.View.Effect;
using SmartControls.Effect;
using SmartControls.Interfaces;
using SpeedDial.View;
using SpeedDial.View.Page;

using l10n;
using PInvokeCS.TopLevelUtil;
using PInvokeCS;
using PInvokeLibrary;
using MivaTroEnviromentConfig;
using EnvironmentConfig.DataValue;

namespace SpeedDial
{
	/// <summary>
	/// The form also owns nested state and timer classes that reach its private members directly.
	/// </summary>
	public class GridViewForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// ToNormalScreen puts this menu back after the shell call, while ToFullScreen leaves Menu
		/// null, so the full-screen form has no menu bar.
		/// </summary>
		private System.Windows.Forms.MainMenu mainMenu;
		/// <summary>
		/// The only child control. It holds the cells and the back buffer that the animations
		/// capture, and its ContextMenu is swapped according to the kind of the selected cell.
		/// </summary>
		private SmartControls.SmartListView smartListView;
		private OpenFileDialog openFileDialog;
		/// <summary>
		/// The fallback context menu, restored whenever the selection is empty or not executable;
		/// all five context menus share the same Popup handler.
		/// </summary>
		private System.Windows.Forms.ContextMenu ContextMenuNew;
		private System.Windows.Forms.MenuItem menuItemAddFolder;
		private System.Windows.Forms.MenuItem menuItemAddContact;
		private System.Windows.Forms.ContextMenu ContextMenuFolder;
		private System.Windows.Forms.MenuItem menuItemUp;
		private System.Windows.Forms.MenuItem menuItemMainMenu;
		private System.Windows.Forms.MenuItem menuItemAddApp;
		private System.Windows.Forms.ContextMenu ContextMenuContact;
		/// <summary>
		/// Its designer sub-items are cleared and replaced by the code-built phone items each time
		/// doOpenContactContextMenu runs.
		/// </summary>
		private System.Windows.Forms.MenuItem menuItemPhoneTo;
		private System.Windows.Forms.MenuItem menuItemSendSms;
		private System.Windows.Forms.MenuItem menuItemMoveContact;
		private System.Windows.Forms.MenuItem menuItemRemoveContact;
		private System.Windows.Forms.MenuItem menuItemPhone;
		private System.Windows.Forms.MenuItem menuItemSendSmsTo;
		private System.Windows.Forms.MenuItem menuItem26;
		private System.Windows.Forms.MenuItem menuItemFolderProperties;
		private System.Windows.Forms.MenuItem menuItemEditContact;
		private System.Windows.Forms.MenuItem menuItemMoveFolder;
		private System.Windows.Forms.MenuItem menuItemRemoveFolder;
		private System.Windows.Forms.ContextMenu contextMenuShellItem;
		private System.Windows.Forms.MenuItem menuItemShellItemProperties;
		private System.Windows.Forms.MenuItem menuItemMoveShellItem;
		private System.Windows.Forms.MenuItem menuItemRemoveShellItem;
		private System.Windows.Forms.MenuItem menuItemOpenFoler;
		private System.Windows.Forms.MenuItem menuItemOpenApplication;
		private System.Windows.Forms.MenuItem menuItem17;
		private System.Windows.Forms.MenuItem menuItemCancelAdding;
		private System.Windows.Forms.MenuItem menuItem56;
		private System.Windows.Forms.MenuItem menuItemAddWebUrl;
		private System.Windows.Forms.MenuItem menuItemRefreshContact;
		private System.Windows.Forms.MenuItem menuItem72;
		private System.Windows.Forms.MenuItem menuItem86;
		private System.Windows.Forms.MenuItem menuItem101;
		private System.Windows.Forms.MenuItem menuItem102;
		private System.Windows.Forms.MenuItem menuItem104;
		private System.Windows.Forms.MenuItem menuItem105;
		private System.Windows.Forms.MenuItem menuItemContactProperties;
		/// <summary>
		/// These "Main menu" entries and menuItemMainMenu are filled with the same command layout
		/// by UpdateMainMenus, each with its own item instances.
		/// </summary>
		private System.Windows.Forms.MenuItem menuItemFolderMainMenu;
		private System.Windows.Forms.MenuItem menuItemShellMainMenu;
		private System.Windows.Forms.MenuItem menuItemContactMainMenu;
		private System.Windows.Forms.MenuItem menuItemIndicatorMainMenu;
		private System.Windows.Forms.MenuItem menuItemAddNewMainMenu;
		private System.Windows.Forms.MenuItem menuItem6;
		/// <summary>
		/// Kept disabled on every activation, both before and after base.OnActivated.
		/// </summary>
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel;
		private System.Windows.Forms.ContextMenu contextMenuIndicator;
		
		/// <summary>
		/// Supplies the browser over the call tree, the image providers, phone services and
		/// dialogs; it is set in the constructor and used throughout.
		/// </summary>
		protected SpeedDial.View.IContactViewer contactViewer;
		/// <summary>
		/// The six phone and SMS items are built in PrePareMenu rather than by the designer, and
		/// they are reused across contacts: their labels and check marks are rewritten each time a
		/// contact menu opens.
		/// </summary>
		private System.Windows.Forms.MenuItem menuItemPhoneToMobile;
		private System.Windows.Forms.MenuItem menuItemPhoneToWork;
		private System.Windows.Forms.MenuItem menuItemPhoneToHome;
		private System.Windows.Forms.MenuItem menuItemSmsToMobile;
		private System.Windows.Forms.MenuItem menuItemSmsToWork;
		private System.Windows.Forms.MenuItem menuItemSmsToHome;
		/// <summary>
		/// Plays page and level transitions; the first effect it reports is selected, and its
		/// AnimationFinished event restores the grid.
		/// </summary>
		private SpeedDial.View.Effect.EffectManager effectManager;
		/// <summary>
		/// Played on the activation after the user left the app, drawing from the grid back buffer
		/// onto the desktop screenshot context.
		/// </summary>
		private SmartControls.Effect.CubeStartUpEffect startUpEffect;
		
		protected bool _handleHasCreated = false;
		/// <summary>
		/// One command cell shared by every empty slot. It is created once in PrePareMenu and is
		/// never disposed with the other cells, and its Value marks a drop onto an empty slot in
		/// MovingViewState.
		/// </summary>
		private SmartControls.DataValue.CellItem addNewCellItem;
		
		/// <summary>
		/// Raised by the IsOpenedChildDialog setter on every assignment, even when the value is
		/// unchanged; AutoHideWaiter turns its timer off on open and back on on close.
		/// </summary>
		private event System.EventHandler OpenedChildDilaog, ClosedChildDilaog;
		/// <summary>
		/// Raised by the IsWaitCloseContextMenu setter on every assignment; AutoHideWaiter pauses
		/// auto-hide while a menu may still be open.
		/// </summary>
		private event System.EventHandler StartWatingCloseContextMenu, EndWatingCloseContextMenu;
		
		/// <summary>
		/// Built in PrePare with a 10000 ms delay and starts disabled; the wait flag's setter
		/// enables and re-arms it.
		/// </summary>
		protected ClosingContextMenuWaiter closingContextMenuWaiter;
		/// <summary>
		/// True from a menu popup until a press on the grid, a click or the waiter's timeout. While
		/// it is true, the next grid click is used only to clear it.
		/// </summary>
		private bool _isWaitCloseContextMenu;
		
		/// <summary>
		/// Set when a stroke starts an effect and cleared by animTransition_AnimationFinished;
		/// strokes that arrive in between are ignored.
		/// </summary>
		protected bool _animating = false;
		/// <summary>
		/// Keeps the shared abstract avatar thumbnail from being requested more than once per form.
		/// </summary>
		protected bool _hasAbstrAvtartReqLoaded = false;
		
		/// <summary>
		/// Set by Minimize and cleared on the activation that plays the start-up effect;
		/// OnDeactivate does not minimize again while it is set.
		/// </summary>
		private bool _isMinized;
		
		/// <summary>
		/// Either browseState or movingState. After PrePare only the states' Activate methods write
		/// this field.
		/// </summary>
		internal GridViewForm.IViewState currentState;
		private GridViewForm.IViewState movingState;
		private GridViewForm.IViewState browseState;
		
		private IUICommand showPagesCmd;
		private IUICommand toggleScreenCmd;
		private IUICommand editPageAppearanceCmd;
		private IUICommand editPageDefaultAppearanceCmd;
		private IUICommand editOptionsCmd;
		private IUICommand showAboutCmd;
		private IUICommand registrationCmd;
		private IUICommand exitCmd;
		private PageController pageController;
		private bool _isOpenedChildDialog = false;
		/// <summary>
		/// Holds the grid as it looked before a page or level change. It is grown to the screen
		/// size but never shrunk.
		/// </summary>
		private Image fisrtAnimationImg;
		/// <summary>
		/// A screen-size bitmap whose device context stays checked out for the bitmap's whole life;
		/// the Up stroke animates into it and the start-up effect draws on it.
		/// </summary>
		private Image winDesctopScreenShotBuffer;
		private Graphics winDesctopScreenShotGraphics;
		private IntPtr winDesctopScreenShotGraphicsHDC;
		private Graphics fisrtAnimationImgGraphics;
		private bool _HasPrepared = false;
		/// <summary>
		/// Maps CommandKeyNames to commands. Menus are built from these keys, so a command must be
		/// added before UpdateMainMenus runs.
		/// </summary>
		protected UICommandService menuCmdService;
		/// <summary>
		/// Exists only while the auto-hide setting is on; UpdateAutoHideBySettings creates it,
		/// retunes it or disposes it.
		/// </summary>
		private AutoHideWaiter _autoHideTimer;
		/// <summary>
		/// Tracks the screen mode that ToggleScreenState flips; it starts true.
		/// </summary>
		protected bool _isKeepFullScreen = true;
		/// <summary>
		/// True once the user has left the app through a call, an SMS, a launch or a minimize; the
		/// next activation then replays the start-up effect and clears it. It starts true, so the
		/// first activation plays the effect as well.
		/// </summary>
		protected bool _appHasClosed = true;
		Localization localization;
		/// <summary>
		/// Exists only while the grid background follows the system wallpaper.
		/// </summary>
		protected ThemeSettingNotifer themeSettingsNotifer;
		/// <summary>
		/// When true, OnLoad minimizes the form right after preparing it.
		/// </summary>
		protected bool mustBeJustPreload;
		#region Standard Form Methods
		/// <summary>
		/// Only stores the viewer and the flag and builds the controls; the viewer is first used in
		/// PrePare.
		/// </summary>
		public GridViewForm(IContactViewer contactViewer, bool mustBeJustPreload)
		{
			this.contactViewer = contactViewer;
			this.mustBeJustPreload = mustBeJustPreload;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The waiter exists only after PrePare. Clearing the flag raises
			// EndWatingCloseContextMenu, which re-enables the auto-hide waiter, so that waiter is
			// disposed only after this step.
			if (closingContextMenuWaiter != null)
				IsWaitCloseContextMenu = false;
			DisposeAutoHideTimer();
			// The held device context is released before the bitmap, whether or not disposing is
			// true.
			DisposeDesctopScreenShot();
			
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuItemUp = new System.Windows.Forms.MenuItem();
			this.menuItemMainMenu = new System.Windows.Forms.MenuItem();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.ContextMenuNew = new System.Windows.Forms.ContextMenu();
			this.menuItemAddContact = new System.Windows.Forms.MenuItem();
			this.menuItemAddFolder = new System.Windows.Forms.MenuItem();
			this.menuItemAddApp = new System.Windows.Forms.MenuItem();
			this.menuItemAddWebUrl = new System.Windows.Forms.MenuItem();
			this.menuItem17 = new System.Windows.Forms.MenuItem();
			this.menuItemAddNewMainMenu = new System.Windows.Forms.MenuItem();
			this.menuItem56 = new System.Windows.Forms.MenuItem();
			this.menuItemCancelAdding = new System.Windows.Forms.MenuItem();
			this.ContextMenuFolder = new System.Windows.Forms.ContextMenu();
			this.menuItemOpenFoler = new System.Windows.Forms.MenuItem();
			this.menuItemMoveFolder = new System.Windows.Forms.MenuItem();
			this.menuItemFolderMainMenu = new System.Windows.Forms.MenuItem();
			this.menuItemRemoveFolder = new System.Windows.Forms.MenuItem();
			this.menuItemFolderProperties = new System.Windows.Forms.MenuItem();
			this.ContextMenuContact = new System.Windows.Forms.ContextMenu();
			this.menuItemPhone = new System.Windows.Forms.MenuItem();
			this.menuItemPhoneTo = new System.Windows.Forms.MenuItem();
			this.menuItemSendSms = new System.Windows.Forms.MenuItem();
			this.menuItemSendSmsTo = new System.Windows.Forms.MenuItem();
			this.menuItem26 = new System.Windows.Forms.MenuItem();
			this.menuItemMoveContact = new System.Windows.Forms.MenuItem();
			this.menuItemContactMainMenu = new System.Windows.Forms.MenuItem();
			this.menuItemRemoveContact = new System.Windows.Forms.MenuItem();
			this.menuItemRefreshContact = new System.Windows.Forms.MenuItem();
			this.menuItemEditContact = new System.Windows.Forms.MenuItem();
			this.menuItemContactProperties = new System.Windows.Forms.MenuItem();
			this.contextMenuShellItem = new System.Windows.Forms.ContextMenu();
			this.menuItemOpenApplication = new System.Windows.Forms.MenuItem();
			this.menuItemMoveShellItem = new System.Windows.Forms.MenuItem();
			this.menuItemShellMainMenu = new System.Windows.Forms.MenuItem();
			this.menuItemRemoveShellItem = new System.Windows.Forms.MenuItem();
			this.menuItemShellItemProperties = new System.Windows.Forms.MenuItem();
			this.contextMenuIndicator = new System.Windows.Forms.ContextMenu();
			this.menuItem72 = new System.Windows.Forms.MenuItem();
			this.menuItem86 = new System.Windows.Forms.MenuItem();
			this.menuItem101 = new System.Windows.Forms.MenuItem();
			this.menuItem102 = new System.Windows.Forms.MenuItem();
			this.menuItemIndicatorMainMenu = new System.Windows.Forms.MenuItem();
			this.menuItem104 = new System.Windows.Forms.MenuItem();
			this.menuItem105 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.smartListView = new SmartControls.SmartListView(this.components);
			this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel();
			System.Windows.Forms.MenuItem menuItem30 = new System.Windows.Forms.MenuItem();
			System.Windows.Forms.MenuItem menuItem15 = new System.Windows.Forms.MenuItem();
			System.Windows.Forms.MenuItem menuItem16 = new System.Windows.Forms.MenuItem();
			System.Windows.Forms.MenuItem menuItem49 = new System.Windows.Forms.MenuItem();
			System.Windows.Forms.MenuItem menuItem99 = new System.Windows.Forms.MenuItem();
			System.Windows.Forms.MenuItem menuItem8 = new System.Windows.Forms.MenuItem();
			System.Windows.Forms.MenuItem menuItem88 = new System.Windows.Forms.MenuItem();
			System.Windows.Forms.MenuItem menuItem89 = new System.Windows.Forms.MenuItem();
			System.Windows.Forms.MenuItem menuItem92 = new System.Windows.Forms.MenuItem();
			System.Windows.Forms.MenuItem menuItem44 = new System.Windows.Forms.MenuItem();
			System.Windows.Forms.MenuItem menuItem45 = new System.Windows.Forms.MenuItem();
			System.Windows.Forms.MenuItem menuItem48 = new System.Windows.Forms.MenuItem();
			System.Windows.Forms.MenuItem menuItem3 = new System.Windows.Forms.MenuItem();
			System.Windows.Forms.MenuItem menuItem54 = new System.Windows.Forms.MenuItem();
			System.Windows.Forms.MenuItem menuItem55 = new System.Windows.Forms.MenuItem();
			System.Windows.Forms.MenuItem menuItem58 = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// menuItem30
			// 
			menuItem30.Text = "-";
			// 
			// menuItem15
			// 
			menuItem15.Text = "сотовый";
			// 
			// menuItem16
			// 
			menuItem16.Text = "домашний";
			// 
			// menuItem49
			// 
			menuItem49.Text = "пейджр";
			// 
			// menuItem99
			// 
			menuItem99.Text = "-";
			// 
			// menuItem8
			// 
			menuItem8.Text = "-";
			// 
			// menuItem88
			// 
			menuItem88.Text = "-";
			// 
			// menuItem89
			// 
			menuItem89.Text = "-";
			// 
			// menuItem92
			// 
			menuItem92.Text = "-";
			// 
			// menuItem44
			// 
			menuItem44.Text = "-";
			// 
			// menuItem45
			// 
			menuItem45.Text = "-";
			// 
			// menuItem48
			// 
			menuItem48.Text = "-";
			// 
			// menuItem3
			// 
			menuItem3.Text = "-";
			// 
			// menuItem54
			// 
			menuItem54.Text = "-";
			// 
			// menuItem55
			// 
			menuItem55.Text = "-";
			// 
			// menuItem58
			// 
			menuItem58.Text = "-";
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.menuItemUp);
			this.mainMenu.MenuItems.Add(this.menuItemMainMenu);
			// 
			// menuItemUp
			// 
			this.menuItemUp.Text = "Up";
			this.menuItemUp.Click += new System.EventHandler(this.menuItemUp_Click);
			// 
			// menuItemMainMenu
			// 
			this.menuItemMainMenu.Text = "Menu";
			this.menuItemMainMenu.Popup += new System.EventHandler(this.menuItemMainMenu_Popup);
			// 
			// openFileDialog
			// 
			this.openFileDialog.FileName = "openFileDialog";
			// 
			// ContextMenuNew
			// 
			this.ContextMenuNew.MenuItems.Add(this.menuItemAddContact);
			this.ContextMenuNew.MenuItems.Add(this.menuItemAddFolder);
			this.ContextMenuNew.MenuItems.Add(this.menuItemAddApp);
			this.ContextMenuNew.MenuItems.Add(this.menuItemAddWebUrl);
			this.ContextMenuNew.MenuItems.Add(this.menuItem17);
			this.ContextMenuNew.MenuItems.Add(this.menuItemAddNewMainMenu);
			this.ContextMenuNew.MenuItems.Add(this.menuItem56);
			this.ContextMenuNew.MenuItems.Add(this.menuItemCancelAdding);
			this.ContextMenuNew.Popup += new System.EventHandler(this.ContextMenuContact_Popup);
			// 
			// menuItemAddContact
			// 
			this.menuItemAddContact.Text = "Add contact";
			this.menuItemAddContact.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// menuItemAddFolder
			// 
			this.menuItemAddFolder.Text = "Add folder";
			this.menuItemAddFolder.Click += new System.EventHandler(this.menuItem1_Click_1);
			// 
			// menuItemAddApp
			// 
			this.menuItemAddApp.Text = "Add application";
			this.menuItemAddApp.Click += new System.EventHandler(this.menuItemNewApp_Click);
			// 
			// menuItemAddWebUrl
			// 
			this.menuItemAddWebUrl.Text = "Add web link";
			this.menuItemAddWebUrl.Click += new System.EventHandler(this.menuItemAddWebUrl_Click);
			// 
			// menuItem17
			// 
			this.menuItem17.Text = "-";
			// 
			// menuItemAddNewMainMenu
			// 
			this.menuItemAddNewMainMenu.Text = "Main menu";
			// 
			// menuItem56
			// 
			this.menuItem56.Text = "-";
			// 
			// menuItemCancelAdding
			// 
			this.menuItemCancelAdding.Text = "Cancel";
			// 
			// ContextMenuFolder
			// 
			this.ContextMenuFolder.MenuItems.Add(this.menuItemOpenFoler);
			this.ContextMenuFolder.MenuItems.Add(menuItem30);
			this.ContextMenuFolder.MenuItems.Add(this.menuItemMoveFolder);
			this.ContextMenuFolder.MenuItems.Add(menuItem44);
			this.ContextMenuFolder.MenuItems.Add(this.menuItemFolderMainMenu);
			this.ContextMenuFolder.MenuItems.Add(menuItem45);
			this.ContextMenuFolder.MenuItems.Add(this.menuItemRemoveFolder);
			this.ContextMenuFolder.MenuItems.Add(menuItem48);
			this.ContextMenuFolder.MenuItems.Add(this.menuItemFolderProperties);
			this.ContextMenuFolder.Popup += new System.EventHandler(this.ContextMenuContact_Popup);
			// 
			// menuItemOpenFoler
			// 
			this.menuItemOpenFoler.Text = "Open";
			this.menuItemOpenFoler.Click += new System.EventHandler(this.menuItem33_Click);
			// 
			// menuItemMoveFolder
			// 
			this.menuItemMoveFolder.Text = "Move";
			this.menuItemMoveFolder.Click += new System.EventHandler(this.menuItem51_Click);
			// 
			// menuItemFolderMainMenu
			// 
			this.menuItemFolderMainMenu.Text = "Main menu";
			// 
			// menuItemRemoveFolder
			// 
			this.menuItemRemoveFolder.Text = "Remove";
			this.menuItemRemoveFolder.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// menuItemFolderProperties
			// 
			this.menuItemFolderProperties.Text = "Properties";
			this.menuItemFolderProperties.Click += new System.EventHandler(this.menuItem13_Click_1);
			// 
			// ContextMenuContact
			// 
			this.ContextMenuContact.MenuItems.Add(this.menuItemPhone);
			this.ContextMenuContact.MenuItems.Add(this.menuItemPhoneTo);
			this.ContextMenuContact.MenuItems.Add(menuItem99);
			this.ContextMenuContact.MenuItems.Add(this.menuItemSendSms);
			this.ContextMenuContact.MenuItems.Add(this.menuItemSendSmsTo);
			this.ContextMenuContact.MenuItems.Add(menuItem8);
			this.ContextMenuContact.MenuItems.Add(this.menuItemMoveContact);
			this.ContextMenuContact.MenuItems.Add(menuItem88);
			this.ContextMenuContact.MenuItems.Add(this.menuItemContactMainMenu);
			this.ContextMenuContact.MenuItems.Add(menuItem89);
			this.ContextMenuContact.MenuItems.Add(this.menuItemRemoveContact);
			this.ContextMenuContact.MenuItems.Add(menuItem92);
			this.ContextMenuContact.MenuItems.Add(this.menuItemRefreshContact);
			this.ContextMenuContact.MenuItems.Add(this.menuItemEditContact);
			this.ContextMenuContact.MenuItems.Add(this.menuItemContactProperties);
			this.ContextMenuContact.Popup += new System.EventHandler(this.ContextMenuContact_Popup);
			// 
			// menuItemPhone
			// 
			this.menuItemPhone.Text = "Call";
			this.menuItemPhone.Click += new System.EventHandler(this.menuItem24_Click);
			// 
			// menuItemPhoneTo
			// 
			this.menuItemPhoneTo.MenuItems.Add(menuItem15);
			this.menuItemPhoneTo.MenuItems.Add(menuItem16);
			this.menuItemPhoneTo.MenuItems.Add(menuItem49);
			this.menuItemPhoneTo.Text = "Call to";
			// 
			// menuItemSendSms
			// 
			this.menuItemSendSms.Text = "sms to";
			this.menuItemSendSms.Click += new System.EventHandler(this.menuItemSendSms_Click);
			// 
			// menuItemSendSmsTo
			// 
			this.menuItemSendSmsTo.MenuItems.Add(this.menuItem26);
			this.menuItemSendSmsTo.Text = "SMS to";
			// 
			// menuItem26
			// 
			this.menuItem26.Text = "сотовый";
			// 
			// menuItemMoveContact
			// 
			this.menuItemMoveContact.Text = "Move";
			this.menuItemMoveContact.Click += new System.EventHandler(this.menuItem19_Click);
			// 
			// menuItemContactMainMenu
			// 
			this.menuItemContactMainMenu.Text = "Main menu";
			// 
			// menuItemRemoveContact
			// 
			this.menuItemRemoveContact.Text = "Remove";
			this.menuItemRemoveContact.Click += new System.EventHandler(this.menuItem20_Click);
			// 
			// menuItemRefreshContact
			// 
			this.menuItemRefreshContact.Text = "Refresh";
			this.menuItemRefreshContact.Click += new System.EventHandler(this.menuItem65_Click);
			// 
			// menuItemEditContact
			// 
			this.menuItemEditContact.Text = "Edit";
			this.menuItemEditContact.Click += new System.EventHandler(this.menuItem50_Click);
			// 
			// menuItemContactProperties
			// 
			this.menuItemContactProperties.Text = "Properties";
			this.menuItemContactProperties.Click += new System.EventHandler(this.menuItem100_Click);
			// 
			// contextMenuShellItem
			// 
			this.contextMenuShellItem.MenuItems.Add(this.menuItemOpenApplication);
			this.contextMenuShellItem.MenuItems.Add(menuItem3);
			this.contextMenuShellItem.MenuItems.Add(this.menuItemMoveShellItem);
			this.contextMenuShellItem.MenuItems.Add(menuItem54);
			this.contextMenuShellItem.MenuItems.Add(this.menuItemShellMainMenu);
			this.contextMenuShellItem.MenuItems.Add(menuItem55);
			this.contextMenuShellItem.MenuItems.Add(this.menuItemRemoveShellItem);
			this.contextMenuShellItem.MenuItems.Add(menuItem58);
			this.contextMenuShellItem.MenuItems.Add(this.menuItemShellItemProperties);
			this.contextMenuShellItem.Popup += new System.EventHandler(this.ContextMenuContact_Popup);
			// 
			// menuItemOpenApplication
			// 
			this.menuItemOpenApplication.Text = "Open";
			this.menuItemOpenApplication.Click += new System.EventHandler(this.menuItem34_Click);
			// 
			// menuItemMoveShellItem
			// 
			this.menuItemMoveShellItem.Text = "Move";
			this.menuItemMoveShellItem.Click += new System.EventHandler(this.menuItem5_Click_1);
			// 
			// menuItemShellMainMenu
			// 
			this.menuItemShellMainMenu.Text = "Main menu";
			// 
			// menuItemRemoveShellItem
			// 
			this.menuItemRemoveShellItem.Text = "Remove";
			this.menuItemRemoveShellItem.Click += new System.EventHandler(this.menuItem7_Click_1);
			// 
			// menuItemShellItemProperties
			// 
			this.menuItemShellItemProperties.Text = "Properties";
			this.menuItemShellItemProperties.Click += new System.EventHandler(this.menuItem4_Click_1);
			// 
			// contextMenuIndicator
			// 
			this.contextMenuIndicator.MenuItems.Add(this.menuItem72);
			this.contextMenuIndicator.MenuItems.Add(this.menuItem86);
			this.contextMenuIndicator.MenuItems.Add(this.menuItem101);
			this.contextMenuIndicator.MenuItems.Add(this.menuItem102);
			this.contextMenuIndicator.MenuItems.Add(this.menuItemIndicatorMainMenu);
			this.contextMenuIndicator.MenuItems.Add(this.menuItem104);
			this.contextMenuIndicator.MenuItems.Add(this.menuItem105);
			this.contextMenuIndicator.MenuItems.Add(this.menuItem6);
			this.contextMenuIndicator.Popup += new System.EventHandler(this.ContextMenuContact_Popup);
			// 
			// menuItem72
			// 
			this.menuItem72.Text = "Exec";
			this.menuItem72.Click += new System.EventHandler(this.menuItem72_Click);
			// 
			// menuItem86
			// 
			this.menuItem86.Text = "-";
			// 
			// menuItem101
			// 
			this.menuItem101.Text = "Move";
			this.menuItem101.Click += new System.EventHandler(this.menuItem5_Click_1);
			// 
			// menuItem102
			// 
			this.menuItem102.Text = "-";
			// 
			// menuItemIndicatorMainMenu
			// 
			this.menuItemIndicatorMainMenu.Text = "Main menu";
			// 
			// menuItem104
			// 
			this.menuItem104.Text = "-";
			// 
			// menuItem105
			// 
			this.menuItem105.Text = "Remove";
			this.menuItem105.Click += new System.EventHandler(this.menuItem7_Click_1);
			// 
			// menuItem6
			// 
			this.menuItem6.Text = "Properties";
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click_1);
			// 
			// smartListView
			// 
			this.smartListView.BackColor = System.Drawing.Color.Silver;
			this.smartListView.BackGroundImageKey = null;
			this.smartListView.CellHeight = 67;
			this.smartListView.CellInnerContentSpace = 0;
			this.smartListView.CellWidth = 80;
			this.smartListView.ContextMenu = this.ContextMenuNew;
			this.smartListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.smartListView.FirstGridLineKey = "@black_point";
			this.smartListView.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.smartListView.ForeColor = System.Drawing.Color.Tan;
			this.smartListView.GridFirstLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(41)))), ((int)(((byte)(41)))));
			this.smartListView.GridLineWidht = 1;
			this.smartListView.GridSecondLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(132)))), ((int)(((byte)(132)))), ((int)(((byte)(132)))));
			this.smartListView.GridThirdLineColor = System.Drawing.Color.Empty;
			this.smartListView.Location = new System.Drawing.Point(0, 0);
			this.smartListView.MaxColumCount = 3;
			this.smartListView.MaxRowCount = 4;
			this.smartListView.Name = "smartListView";
			this.smartListView.SecondGridLineKey = "@white_point";
			this.smartListView.SelectedColIndx = 0;
			this.smartListView.SelectedRowIndx = 0;
			this.smartListView.ShowFocused = false;
			this.smartListView.Size = new System.Drawing.Size(240, 268);
			this.smartListView.TabIndex = 10;
			this.smartListView.Text = "smartListView1";
			this.smartListView.Click += new System.EventHandler(this.smartListView_Click);
			this.smartListView.GotFocus += new System.EventHandler(this.smartListView_GotFocus);
			this.smartListView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.smartListView_MouseMove);
			this.smartListView.CellClick += new SmartControls.CellClickEventHandler(this.smartListView_CellClick);
			this.smartListView.SelectionChanged += new SmartControls.SelectionChangedHandler(this.smartListView_SelectionChanged);
			this.smartListView.DoubleClick += new System.EventHandler(this.smartListView_DoubleClick);
			this.smartListView.StrokeTouthDetected += new SmartControls.StrokeTouthHanlder(this.smartListView_StrokeTouth);
			this.smartListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.smartListView_MouseDown_1);
			this.smartListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.smartListView_KeyDown);
			this.smartListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.smartListView_MouseUp);
			// 
			// GridViewForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.smartListView);
			this.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.KeyPreview = true;
			this.Menu = this.mainMenu;
			this.Name = "GridViewForm";
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ContactViewForm_MouseUp);
			this.GotFocus += new System.EventHandler(this.ContactViewForm_GotFocus);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ContactViewForm_MouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ContactViewForm_MouseDown);
			this.Load += new System.EventHandler(this.ContactViewForm_Load);
			this.ResumeLayout(false);
		}
		#endregion
		#endregion

		#region Public/Protected Properties


		/// <summary>
		/// Only the desktop buffer is compared. When the screen size differs from it, for example
		/// after a rotation from 240x320 to 320x240, both the desktop buffer and the animation
		/// buffer are rebuilt. Before PrePare the buffer is null and nothing is rebuilt.
		/// </summary>
		protected override void OnResize(EventArgs e) {
			if (winDesctopScreenShotBuffer != null) {
				if (winDesctopScreenShotBuffer.Width != CoreShellUnManagmentExtension.ScreenWidht ||
				    winDesctopScreenShotBuffer.Height != CoreShellUnManagmentExtension.ScreenHeight) {
					ReCreateDesctopScreenShot();
					ReCreateAnimSecondBuff();
				}
			}
			UpdateFullscreenIndicators();
			base.OnResize(e);
		}

		/// <summary>
		/// Every assignment, even of the current value, raises the start or end event and re-arms
		/// or stops the waiter: true starts a fresh 10000 ms countdown, and false disposes the
		/// waiter's timer.
		/// </summary>
		protected bool IsWaitCloseContextMenu
		{
			get { return _isWaitCloseContextMenu; }
			set
			{
				_isWaitCloseContextMenu = value;
				if (value)
				{
					if (StartWatingCloseContextMenu != null)
						StartWatingCloseContextMenu(this, null);
				}
				else
				{
					if (EndWatingCloseContextMenu != null)
						EndWatingCloseContextMenu(this, null);
				}
				// closingContextMenuWaiter is only created in PrePare. Setting this property
				// before then throws, so Dispose sets it only once PrePare has run.
				closingContextMenuWaiter.Enable = value;
				closingContextMenuWaiter.ResetTimer();
			}
		}
		protected bool IsMinized
		{
			get { return _isMinized; }
			set
			{ _isMinized = value; }
		}

		/// <summary>
		/// Wraps every modal dialog. Callers set it true before ShowDialog and false afterward,
		/// which pauses auto-hide and keeps OnDeactivate from minimizing while the dialog holds
		/// activation.
		/// </summary>
		protected bool IsOpenedChildDialog
		{
			get { return _isOpenedChildDialog; }
			set
			{
				_isOpenedChildDialog = value;
				// Opening a dialog always clears the wait flag, while closing one leaves it as it
				// was but still re-raises its event. When a dialog opens, the wait setter raises
				// EndWatingCloseContextMenu, turning auto-hide on, and then OpenedChildDilaog
				// turns it off again, so auto-hide ends up off.
				IsWaitCloseContextMenu = !value && IsWaitCloseContextMenu;
				
				if (value)
				{
					if (OpenedChildDilaog != null)
						OpenedChildDilaog(null, null);
				}
				else
				{
					if (ClosedChildDilaog != null)
						ClosedChildDilaog(null, null);
				}
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			// Localization comes first, so PrePare builds the command labels from translated
			// strings.
			ReloadLocalization();
			PrePare();
			base.OnLoad(e);
			// Preloaded at start-up: the launcher waits ready in the background.
			if (mustBeJustPreload)
			{
				Minimize();
			}
		}

		/// <summary>
		/// Also re-run on a language change. It translates the form's designer controls and the
		/// TranslateString type, whose static strings label the commands and the contact menu
		/// items.
		/// </summary>
		private void ReloadLocalization()
		{
			ProductInfo suiteInfo = MivaTroEnviromentConfig.MivaTroSuiteEnviroments.CreateSuiteInfo();
			localization = new Localization("CubelauncherGridViewForm", suiteInfo);
			
			localization.TranslateAllControls(this);
			localization.TryTranslate(typeof(TranslateString));
		}
		
		#endregion

		#region Private Methods
		
		/// <summary>
		/// This runs once, guarded by _HasPrepared. OnLoad calls it, and so does every OnActivated,
		/// so the guard is what keeps event handlers from being subscribed twice. The order
		/// matters: the buffers must exist before the effects, and the states must exist before any
		/// click handler uses currentState.
		/// </summary>
		private void PrePare()
		{
			if (_HasPrepared) return;
			_HasPrepared = true;
			
			// The page controller needs the viewer, and its NextPage call at the end of PrePare
			// selects a page before the first ShowCurrentPage.
			pageController = new PageController(contactViewer);
			ReCreateDesctopScreenShot();
			ReCreateAnimSecondBuff();
			

			CreateEffectAnimation();

			// Both states are created once and reused; movingState keeps the dragged item between
			// clicks.
			movingState = new MovingViewState(this);
			browseState = new BrowseViewState(this);
			currentState = browseState;

			// Colors and grid counts come from the settings here; ShowCurrentPage later overrides
			// the counts with the level's own size when it has one.
			UpdateGridAppearance();
			smartListView.MaxColumCount = SettingsProvider.ColumThumbCount;
			smartListView.MaxRowCount = SettingsProvider.RowThumbCount;
			UpdateGridBackGround();
			
			// From here on, browser changes redraw the grid. ThumbLoaded is routed through the
			// handler that marshals to the UI thread.
			contactViewer.Browser.CallItemsUpdated += new EventHandler(OnBrowser_CallItemsUpdated);
			contactViewer.Browser.CallItemChanged += new CallItemChangedHandler(OnCallItemChanged);
			contactViewer.Browser.ThumbLoaded += new ThumbLoadedHandler(SafeThreadOnThumbLoaded);


			// The list view reads images and drawers from the viewer by key, which is why
			// thumbnails are requested by key strings throughout.
			smartListView.ImageProvider = contactViewer.ImageProvider;
			smartListView.ImageDrawerProvider = contactViewer.ImageDrawerProvider;

			// This must exist before anything sets IsWaitCloseContextMenu, because the setter uses
			// it without a null check.
			closingContextMenuWaiter = new ClosingContextMenuWaiter(this, false, 10000);
			
			PrePareMenu();
			
			// Sets the context menu for the initial selection before the first page is drawn.
			smartListView_SelectionChanged(this, null);
			pageController.NextPage();
			ShowCurrentPage();
			
			OnHandleHasCreated(null, null);

			
			// Comes last, so the auto-hide waiter attaches to the list view and the form events
			// only after they are all in place.
			UpdateAutoHideBySettings();
		}

		protected void onChangedWallpaperHandler(object sender, EventArgs e)
		{
			UpdateGridBackGround();
		}

		/// <summary>
		/// Re-run after settings changes and on wallpaper notifications while the system watermark
		/// is chosen. When neither image name is set, BackGroundImageKey keeps its previous value.
		/// </summary>
		private void UpdateGridBackGround()
		{
			if (SettingsProvider.GridBackGroundImageSettings.IsSystemWaterMark())
			{
				if (themeSettingsNotifer == null)
				{
					themeSettingsNotifer = new ThemeSettingNotifer();
					themeSettingsNotifer.ChangedWallpaper += new EventHandler(onChangedWallpaperHandler);
				}
			}
			else
			{
				if (themeSettingsNotifer != null)
				{
					themeSettingsNotifer.ChangedWallpaper -= new EventHandler(onChangedWallpaperHandler);
					themeSettingsNotifer.Dispose();
					themeSettingsNotifer = null;
				}
			}
			
			if (!string.IsNullOrEmpty(SettingsProvider.GridBackGroundImageSettings.ImageFileName) ||
			    !string.IsNullOrEmpty(SettingsProvider.GridBackGroundImageSettings.DefaultImageFileName))
			{
				// The key returned for the file pair is stored first and then its load is
				// requested; OnThumbLoaded repaints the background when that key arrives.
				smartListView.BackGroundImageKey =
					contactViewer.RegisterTempThumb(SettingsProvider.GridBackGroundImageSettings.ImageFileName, SettingsProvider.GridBackGroundImageSettings.DefaultImageFileName);
				contactViewer.ReguestLoadThumbs(new string[] { smartListView.BackGroundImageKey as string });
			}
		}

		/// <summary>
		/// Called from PrePare and after the options dialog closes with OK. If the setting is
		/// enabled and a waiter already exists, only its delay is updated and its countdown
		/// restarted; a disabled setting removes the waiter along with its event subscriptions.
		/// </summary>
		protected void UpdateAutoHideBySettings()
		{
			if (SettingsProvider.AutoHide.Enable)
			{
				if (_autoHideTimer == null)
				{
					_autoHideTimer = new AutoHideWaiter(this, true, SettingsProvider.AutoHide.MilSeconds);
				}
				else
				{
					_autoHideTimer.Delay = SettingsProvider.AutoHide.MilSeconds;
					_autoHideTimer.Enable = true;
				}
			}
			else
			{
				DisposeAutoHideTimer();
			}
		}
		
		private void DisposeAutoHideTimer()
		{
			if (_autoHideTimer != null)
			{
				_autoHideTimer.Dispose();
				_autoHideTimer = null;
			}
		}

		/// <summary>
		/// The add command backs the shared add cell and is also registered under
		/// AddNewQuickCallItem; the other commands wrap methods of this form or of the browser.
		/// Labels and menus are filled only after every command exists, and then the images the
		/// commands use are requested.
		/// </summary>
		private void PrePareMenu()
		{
			menuCmdService = new UICommandService();
			ViewCommandFactory cmdFactory = new ViewCommandFactory();
			IUICommand addCmd = cmdFactory.CreateAddCommand(ShowAddingMenu);

			// doOpenAddingContextMenu is the cell's menu callback, so selecting an empty slot
			// restores ContextMenuNew.
			addNewCellItem = CreateCellItemByCommand(addCmd, doOpenAddingContextMenu);
			menuCmdService.AddCommand(CommandKeyNames.AddNewQuickCallItem, addCmd);

			menuItemPhoneToMobile = new MenuItem();
			menuItemPhoneToMobile.Click += new EventHandler(OnClickPhoneToMobile);
			menuItemPhoneToWork = new MenuItem();
			menuItemPhoneToWork.Click += new EventHandler(OnClickPhoneToWork);
			menuItemPhoneToHome = new MenuItem();
			menuItemPhoneToHome.Click += new EventHandler(OnClickPhoneToHome);

			menuItemSmsToMobile = new MenuItem();
			menuItemSmsToMobile.Click += new EventHandler(OnClickSmsToMobile);
			menuItemSmsToWork = new MenuItem();
			menuItemSmsToWork.Click += new EventHandler(OnClickSmsToWork);
			menuItemSmsToHome = new MenuItem();
			menuItemSmsToHome.Click += new EventHandler(OnClickSmsToHome);

			showPagesCmd = cmdFactory.CreateCommand(contactViewer.Browser.OpenRoot);
			toggleScreenCmd = cmdFactory.CreateCommand(ToggleScreenState);
			editPageAppearanceCmd = cmdFactory.CreateCommand(EditParentAppearance);
			editPageDefaultAppearanceCmd = cmdFactory.CreateCommand(EditPageAppearance);
			editOptionsCmd = cmdFactory.CreateCommand(EditOptions);
			showAboutCmd = cmdFactory.CreateCommand(ShowAboutForm);
			exitCmd = cmdFactory.CreateCommand(CloseApps);
			registrationCmd = cmdFactory.CreateCommand(ShowRegistrationForm);

			menuCmdService.AddCommand(CommandKeyNames.Registration, registrationCmd);
			menuCmdService.AddCommand(CommandKeyNames.FullScreen, toggleScreenCmd);
			menuCmdService.AddCommand(CommandKeyNames.ShowPages, showPagesCmd);
			menuCmdService.AddCommand(CommandKeyNames.AppearanceCurrentPage, editPageAppearanceCmd);
			menuCmdService.AddCommand(CommandKeyNames.GridAppearance, editPageDefaultAppearanceCmd);
			menuCmdService.AddCommand(CommandKeyNames.Options, editOptionsCmd);
			menuCmdService.AddCommand(CommandKeyNames.About, showAboutCmd);
			menuCmdService.AddCommand(CommandKeyNames.Exit, exitCmd);

			UpdateMenuLabels();
			
			string[] usingImageKeys = menuCmdService.GenUsingImageKeys();
			contactViewer.ReguestLoadThumbs(usingImageKeys);
		}


		/// <summary>
		/// Handed to the About dialog as its language-change callback, so the labels refresh
		/// without a restart.
		/// </summary>
		private void UpdateCurrentLanguage(string lang)
		{
			ReloadLocalization();
			UpdateMenuLabels();
		}

		

		private void UpdateMenuLabels()
		{
			UpdateCmdLabels();
			UpdateMainMenus();
		}

		/// <summary>
		/// Builds one layout and puts a fresh copy of it into each of the six menus; the "-"
		/// entries with no command are separators. Re-running replaces the old items, because
		/// InsertMenu clears the target first.
		/// </summary>
		private void UpdateMainMenus()
		{
			List<MenuInfo> menuInfoSet = new List<MenuInfo>();
			menuInfoSet.Add(new MenuInfo(CommandKeyNames.FullScreen));
			menuInfoSet.Add(new MenuInfo("-", null));
			
			menuInfoSet.Add(new MenuInfo(CommandKeyNames.ShowPages));
			
			menuInfoSet.Add(new MenuInfo("-", null));
			menuInfoSet.Add(new MenuInfo(CommandKeyNames.AppearanceCurrentPage));
			menuInfoSet.Add(new MenuInfo(CommandKeyNames.GridAppearance));
			menuInfoSet.Add(new MenuInfo(CommandKeyNames.Options));

			
			menuInfoSet.Add(new MenuInfo("-", null));
			menuInfoSet.Add(new MenuInfo(CommandKeyNames.Registration));
			menuInfoSet.Add(new MenuInfo(CommandKeyNames.About));
			menuInfoSet.Add(new MenuInfo("-", null));
			menuInfoSet.Add(new MenuInfo(CommandKeyNames.Exit));

			InsertMenu(menuInfoSet, menuItemShellMainMenu, menuCmdService);
			InsertMenu(menuInfoSet, menuItemFolderMainMenu, menuCmdService);
			InsertMenu(menuInfoSet, menuItemIndicatorMainMenu, menuCmdService);
			InsertMenu(menuInfoSet, menuItemContactMainMenu, menuCmdService);
			InsertMenu(menuInfoSet, menuItemAddNewMainMenu, menuCmdService);
			InsertMenu(menuInfoSet, menuItemMainMenu, menuCmdService);
		}

		/// <summary>
		/// Needs the commands from PrePareMenu and the strings loaded by ReloadLocalization.
		/// </summary>
		private void UpdateCmdLabels()
		{
			showPagesCmd.Text = TranslateString.ShowPage;
			toggleScreenCmd.Text = TranslateString.ToggleScreen;
			editPageAppearanceCmd.Text = TranslateString.EditPageAppearance;
			editPageDefaultAppearanceCmd.Text = TranslateString.EditDefaultProperties;
			editOptionsCmd.Text = TranslateString.EditOptions;
			showAboutCmd.Text = TranslateString.ShowAboutForm;
			registrationCmd.Text = TranslateString.Registration;
			exitCmd.Text = TranslateString.Exit;
		}

		/// <summary>
		/// Only an OK result reapplies the auto-hide settings, and the child-dialog flag keeps the
		/// form from auto-hiding under the dialog.
		/// </summary>
		private void EditOptions()
		{
			IsOpenedChildDialog = true;
			
			if (OptionForm.ExecDialog(contactViewer.RestoreManager) == DialogResult.OK)
			{
				UpdateAutoHideBySettings();
			}
			
			IsOpenedChildDialog = false;
		}

		private void InsertMenu(List<MenuInfo> itemInfoList, MenuItem targetMenuItem, UICommandService cmdService)
		{
			MenuItemFactory itemFactory = new MenuItemFactory();
			List<MenuItem> optionMenuItemList = itemFactory.CreateMenuItemList(itemInfoList, cmdService);

			targetMenuItem.MenuItems.Clear();
			foreach (MenuItem mItemVal in optionMenuItemList)
			{
				targetMenuItem.MenuItems.Add(mItemVal);
			}
		}

		

		/// <summary>
		/// effectIds[0] requires the manager to report at least one effect. Both this shared finish
		/// handler and the handlers of individual strokes hang off AnimationFinished.
		/// </summary>
		private void CreateEffectAnimation()
		{
			effectManager = new EffectManager(this);

			string[] effectIds = effectManager.GetEffectIds();
			effectManager.SelectedEffectId = effectIds[0];
			effectManager.AnimationFinished += new EventHandler(animTransition_AnimationFinished);
			startUpEffect = new CubeStartUpEffect();
		}

		/// <summary>
		/// Any old buffer and its context are released first. The new context stays checked out
		/// until DisposeDesctopScreenShot, so drawing goes through the handle and not through
		/// winDesctopScreenShotGraphics, which GDI+ will not draw with while its context is out.
		/// </summary>
		private void ReCreateDesctopScreenShot()
		{
			DisposeDesctopScreenShot();
			winDesctopScreenShotBuffer = new Bitmap(CoreShellUnManagmentExtension.ScreenWidht,
			                                        CoreShellUnManagmentExtension.ScreenHeight);
			winDesctopScreenShotGraphics = Graphics.FromImage(winDesctopScreenShotBuffer);
			winDesctopScreenShotGraphicsHDC = winDesctopScreenShotGraphics.GetHdc();
		}

		/// <summary>
		/// The device context is given back before the Graphics goes: GDI+ refuses to dispose a
		/// Graphics whose context is still out.
		/// </summary>
		private void DisposeDesctopScreenShot()
		{
			if (winDesctopScreenShotBuffer != null)
			{
				winDesctopScreenShotGraphics.ReleaseHdc(winDesctopScreenShotGraphicsHDC);
				winDesctopScreenShotGraphics.Dispose();
				winDesctopScreenShotGraphics = null;
				winDesctopScreenShotBuffer.Dispose();
				winDesctopScreenShotBuffer = null;
			}
		}

		/// <summary>
		/// Recreates the buffer if it was released, then copies the screen into it through the held
		/// handle.
		/// </summary>
		private void DrawDesctopScreenShop()
		{
			if (winDesctopScreenShotGraphics == null)
			{
				ReCreateDesctopScreenShot();
			}
			WinGDI.DrawScreenShot(winDesctopScreenShotGraphicsHDC);
		}

		/// <summary>
		/// The buffer only grows: it is replaced when it is narrower or shorter than the screen.
		/// For example, a 240x320 buffer with the screen now 320x240 is replaced by a 320x240 one,
		/// because 240 &lt; 320.
		/// </summary>
		private void ReCreateAnimSecondBuff()
		{
			if (fisrtAnimationImg != null)
			{
				if (fisrtAnimationImg.Width < CoreShellUnManagmentExtension.ScreenWidht ||
				    fisrtAnimationImg.Height < CoreShellUnManagmentExtension.ScreenHeight)
				{
					fisrtAnimationImgGraphics.Dispose();
					fisrtAnimationImg.Dispose();
					fisrtAnimationImg = new Bitmap(CoreShellUnManagmentExtension.ScreenWidht,
					                               CoreShellUnManagmentExtension.ScreenHeight);
					fisrtAnimationImgGraphics = Graphics.FromImage(fisrtAnimationImg);
				}
			}
			else
			{
				fisrtAnimationImg = new Bitmap(CoreShellUnManagmentExtension.ScreenWidht,
				                               CoreShellUnManagmentExtension.ScreenHeight);
				fisrtAnimationImgGraphics = Graphics.FromImage(fisrtAnimationImg);
			}
		}

		/// <summary>
		/// A change to the shown level itself redraws the whole page. Otherwise the cell at the
		/// item's planar position is checked: if it holds the item, only its appearance is
		/// refreshed; if it holds something else, every slot still holding the item becomes the add
		/// cell, and the item is then drawn at its new spot if it belongs to the shown level. For
		/// example, an item moved from (0,0) to (2,1) on this level turns (0,0) into the add cell
		/// and gives (2,1) a new cell.
		/// </summary>
		private void OnCallItemChanged(AbstractTreeItem item)
		{
			if (item == contactViewer.Browser.CurrentLevelItem)
			{
				RefreshCurrentItems();
				return;
			}

			// Every path below reaches EndUpdating, so the begin and end calls stay paired.
			smartListView.BeginUpdating();
			bool needUpdateSettedCell = false;
			CellItem itemCell = smartListView[item.PlanarInfo.X, item.PlanarInfo.Y];
			if (itemCell != null)
			{
				if (item == itemCell.Value)
				{
					AssignAbstractApearanceTreeItemToCellItem(item, itemCell);
					smartListView.UpdateCell(item.PlanarInfo.X, item.PlanarInfo.Y);
					needUpdateSettedCell = true;
				}
				else
				{
					for (int i = 0; i < smartListView.TotalItemCount; i++)
					{
						if (smartListView[i] != null && smartListView[i].Value == item)
						{
							FitInEmptyGridCell(i);
						}
					}
				}
			}

			if (!needUpdateSettedCell && item.ParentItem == contactViewer.Browser.CurrentLevelItem)
			{
				needUpdateSettedCell = true;
				UpdateCellByAbstractTreeItem(item);
			}

			if (needUpdateSettedCell)
			{
				// Re-running the selection handler refreshes the context menu for the changed
				// cell.
				smartListView_SelectionChanged(null, null);
			}

			smartListView.EndUpdating();
		}

		private void OnHandleHasCreated(object sender, EventArgs e)
		{
			_handleHasCreated = true;
		}
		#region Phone 
		private void OnClickPhoneToMobile(object sender, EventArgs e)
		{
			PhoneToMobile();
		}

		private void OnClickPhoneToWork(object sender, EventArgs e)
		{
			PhoneToWork();
		}

		private void OnClickPhoneToHome(object sender, EventArgs e)
		{
			PhoneToHome();
		}

		private void PhoneToMobile()
		{
			Phone(SelectedContactInf, PhoneNumberType.MobilePhone);
		}

		private void PhoneToWork()
		{
			Phone(SelectedContactInf, PhoneNumberType.WorkPhone);
		}

		private void PhoneToHome()
		{
			Phone(SelectedContactInf, PhoneNumberType.HomePhone);
		}

		/// <summary>
		/// The chosen number type becomes the contact's default, so a later plain Call or SMS uses
		/// it. The call then marks the app as left, so the next activation plays the start-up
		/// effect.
		/// </summary>
		private void Phone(ContactInf contactInf, PhoneNumberType phoneNumType)
		{
			contactInf.DefaultPhoneType = phoneNumType;
			this.UpdateDefaultPhoneCheckedMenuItem(contactInf);
			contactViewer.Phone.Talk(contactInf.DefaultPhoneNumber, contactInf.Id);
			NotifExitFromThisApp();
		}
		#endregion
		#region Sms
		private void OnClickSmsToMobile(object sender, EventArgs e)
		{
			SmsToMobile();
		}

		private void OnClickSmsToWork(object sender, EventArgs e)
		{
			SmsToWork();
		}

		private void OnClickSmsToHome(object sender, EventArgs e)
		{
			SmsToHome();
		}

		private void SmsToMobile()
		{
			this.SmsTo(SelectedContactInf.MobilePhoneNumber);
		}

		private void SmsToWork()
		{
			this.SmsTo(SelectedContactInf.WorkPhoneNumber);
		}

		private void SmsToHome()
		{
			this.SmsTo(SelectedContactInf.HomePhoneNumber);
		}

		/// <summary>
		/// The app is marked as left before sending. If SendSms throws, the mark is undone so that
		/// returning does not replay the start-up effect, and the error is shown instead.
		/// </summary>
		private void SmsTo(string phone)
		{
			try
			{
				this.NotifExitFromThisApp();
				contactViewer.Phone.SendSms(phone);
			}
			catch (Exception ex)
			{
				this._appHasClosed = false;
				MivaTroEnviromentConfig.DialogHelper.ShowDialogException(ex, Properties.Resources.DebugId);
			}
		}
		#endregion
		public void OpenNextPage()
		{
			pageController.NextPage();
		}

		/// <summary>
		/// Rebuilds every cell of the shown level. Old cells are disposed before the grid size
		/// changes, so the loops in ClearAndDisposeCells still cover the old layout. The size comes
		/// from the settings only when the level reports -1 on both axes; otherwise the level's own
		/// counts are used. An up cell takes index 0 on a level with a parent that is not a page,
		/// children go to their planar positions, and every slot still empty afterward points to
		/// the shared add cell.
		/// </summary>
		private void ShowCurrentPage()
		{
			smartListView.BeginUpdating();
			UpdateGridFontBySettings();
			ClearAndDisposeCells();
			if (contactViewer.Browser.MaxPlanarX == -1 && contactViewer.Browser.MaxPlanarY == -1)
			{
				smartListView.MaxColumCount = SettingsProvider.ColumThumbCount;
				smartListView.MaxRowCount = SettingsProvider.RowThumbCount;
			}
			else
			{
				smartListView.MaxColumCount = contactViewer.Browser.MaxPlanarX;
				smartListView.MaxRowCount = contactViewer.Browser.MaxPlanarY;
			}
			smartListView.CellInnerContentSpace = contactViewer.Browser.CellImageInnerSpace;
			if (contactViewer.Browser.CurrentLevelItem.AppearanceAbstractTreeItem != null)
			{
				UpdateGridFontByCurrentItemAppereance();
			}
			smartListView.Clear();

			int startIndx = 0;
			// A level that is a page gets no up cell, even when the browser reports an up level.
			if (contactViewer.Browser.HasUpLevel && !pageController.IsPage(contactViewer.Browser.CurrentLevelItem))
			{
				IUICommand upCommand = contactViewer.OpenLevelUpCommand;
				SmartCellItem upCell = CreateCellItemByCommand(upCommand, null);
				smartListView[startIndx] = upCell;
				startIndx++;
			}

			contactViewer.Browser.CallItemEnumerator.Reset();
			while (contactViewer.Browser.CallItemEnumerator.MoveNext())
			{
				AbstractTreeItem treeItem = contactViewer.Browser.CallItemEnumerator.Current;
				UpdateCellByAbstractTreeItem(treeItem);
			}
			for (int i = startIndx; i < smartListView.TotalItemCount; i++)
			{
				if (smartListView[i] == null)
				{
					FitInEmptyGridCell(i);
				}
			}
			smartListView.EndUpdating();
		}

		private void FitInEmptyGridCell(int indx)
		{
			smartListView[indx] = addNewCellItem;
		}

		private void FitInEmptyGridCell(int indxCol, int indxRow)
		{
			smartListView[indxCol, indxRow] = addNewCellItem;
		}

		/// <summary>
		/// Items with no planar info, or outside the current column and row counts, are not shown.
		/// For example, in a 3x4 grid an item at X=3 is left out, since columns run from 0 to 2.
		/// </summary>
		private void UpdateCellByAbstractTreeItem(AbstractTreeItem treeItem)
		{
			SmartCellItem cellItem = CreateSmartCellItem(treeItem);
			if (treeItem.PlanarInfo != null &&
			    treeItem.PlanarInfo.X < smartListView.MaxColumCount && treeItem.PlanarInfo.Y < smartListView.MaxRowCount)
			{
				smartListView[treeItem.PlanarInfo.X, treeItem.PlanarInfo.Y] = cellItem;
			}
		}

		

		/// <summary>
		/// Only SmartCellItem cells are disposed, except the shared "add" cell, which is only
		/// taken off.
		/// </summary>
		private void ClearAndDisposeCells()
		{
			SmartCellItem cell = null;
			for (int i = 0; i < smartListView.MaxRowCount; i++)
			{
				for (int j = 0; j < smartListView.MaxColumCount; j++)
				{
					cell = smartListView[j, i] as SmartCellItem;
					if (cell != null)
					{
						if (cell != addNewCellItem)
							cell.Dispose();
						cell = null;
						smartListView[j, i] = null;
					}
				}
			}
		}

		/// <summary>
		/// Each of the three item kinds gets its default action plus the handler that sets its
		/// context menu. Only these kinds are handled; any other kind reaches the appearance step
		/// with a null cell.
		/// </summary>
		private SmartCellItem CreateSmartCellItem(AbstractTreeItem treeItem)
		{
			ExecutableCellGrid cell = null;
			
			if (treeItem is ContactTreeItem)
			{
				cell = new ExecutableCellGrid(PhoneSelectedContact, doOpenContactContextMenu);
			}
			else if (treeItem is ShellCallTreeNode)
			{
				cell = new ExecutableCellGrid(ExecuteSelectedShellItem, doOpenShellContextMenu);
			}
			else if (treeItem is QuickCallTreeFolder)
			{
				cell = new ExecutableCellGrid(OpenSelectedItem, doOpenFolderContextMenu);
			}

			AssignAbstractApearanceTreeItemToCellItem(treeItem, cell);
			
			return cell;
		}

		/// <summary>
		/// Invoke blocks the calling thread until the UI thread has updated the cell.
		/// </summary>
		protected void OnSmartCellItemChangedThreadSafed(SmartCellItem stateItemCell)
		{
			if (this.InvokeRequired)
			{
				SmartCellItemChangedHandler handler = new SmartCellItemChangedHandler(OnSmartCellItemChanged);
				this.Invoke(handler, new object[]{stateItemCell});
			}
			else
			{
				OnSmartCellItemChanged(stateItemCell);
			}
		}

		protected void OnSmartCellItemChanged(SmartCellItem stateItemCell)
		{
			smartListView.Update(stateItemCell);
		}

		/// <summary>
		/// Static, so it reads only the settings; command cells fill the up and add slots.
		/// </summary>
		private static SmartCellItem CreateCellItemByCommand(IUICommand command, SimpleHandler onOpenMenu)
		{
			SmartCellItem cell = new CommandCellItem(command, onOpenMenu);
			cell.overColor = SettingsProvider.GridCellOverColor;
			cell.TextAlign = Align.BottomCenter;
			cell.ImageDisablingText = false;
			return cell;
		}

		public void OpenPrevPage()
		{
			pageController.PrevPage();
		}

		private void OpenSelectedItem()
		{
			contactViewer.Browser.OpenCallItem(this.SelectedAbstractTreeItem);
		}

		private QuickCallTreeFolder SelectedTreeFolder
		{
			get { return SelectedAbstractTreeItem as QuickCallTreeFolder; }
		}

		/// <summary>
		/// Null when nothing is selected or when the selected cell's Value is not a tree item, as
		/// with command cells.
		/// </summary>
		private AbstractTreeItem SelectedAbstractTreeItem
		{
			get
			{
				if (smartListView.SelectedCellItem != null)
					return smartListView.SelectedCellItem.Value as AbstractTreeItem;
				return null;
			}
		}

		private ContactInf SelectedContactInf
		{
			get
			{
				ContactTreeItem item = SelectedAbstractTreeItem as ContactTreeItem;
				if (item != null)
					return item.ContactInf;
				return null;
			}
		}

		/// <summary>
		/// A bulk change redraws the page and then refreshes the context menu for the new
		/// selection.
		/// </summary>
		private void OnBrowser_CallItemsUpdated(object sender, EventArgs e)
		{
			RefreshCurrentItems();
			this.smartListView_SelectionChanged(null, null);
		}

		private void RefreshCurrentItems()
		{
			ShowCurrentPage();
		}
		
		/// <summary>
		/// Marshals thumbnail notifications to the UI thread with a blocking Invoke when they
		/// arrive on another thread.
		/// </summary>
		protected void SafeThreadOnThumbLoaded(string key)
		{
			if (this.InvokeRequired)
			{
				ThumbLoadedHandler handler = new ThumbLoadedHandler(OnThumbLoaded);
				this.Invoke(handler, new object[]{key});
			}
			else
			{
				OnThumbLoaded(key);
			}
		}

		protected void OnThumbLoaded(string key)
		{
			key = key.ToLower();
			object backKey = smartListView.BackGroundImageKey != null ? smartListView.BackGroundImageKey : string.Empty;
			if (key == smartListView.FirstGridLineKey ||
			    key == smartListView.SecondGridLineKey)
			{
				smartListView.UpdateBackGround();
			}
			if (backKey.ToString().ToLower() == key)
			{
				smartListView.UpdateBackGround();
				return;
			}

			for (int i = 0; i < smartListView.TotalItemCount; i++)
			{
				if (smartListView[i] == null)
				{
					continue;
				}
				string normalImgKey = smartListView[i].UpImageKey as string;
				if (!string.IsNullOrEmpty(normalImgKey))
				{
					normalImgKey = normalImgKey.ToLower();
				}
				string overImgKey = smartListView[i].OverImageKey as string;
				if (!string.IsNullOrEmpty(overImgKey))
				{
					overImgKey = overImgKey.ToLower();
				}
				string downImgKey = smartListView[i].DownImageKey as string;
				if (!string.IsNullOrEmpty(downImgKey))
				{
					downImgKey = downImgKey.ToLower();
				}
				if (normalImgKey == key || overImgKey == key || downImgKey == key)
				{
					smartListView.UpdateCell(i);
				}
			}
		}
		#endregion

		#region Event Handlers
		private void button5_Click(object sender, System.EventArgs e)
		{
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			OpenSelectedItem();
		}

		private void ContactTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
		}

		private void button6_Click(object sender, System.EventArgs e)
		{
			OpenPrevPage();
		}

		private void ContactViewForm_Load(object sender, EventArgs e)
		{
		}

		private void button7_Click(object sender, System.EventArgs e)
		{
			OpenNextPage();
		}


		/// <summary>
		/// After a context menu or the main menu pops up, the first click only clears the wait
		/// flag, so the tap that dismisses the menu does not also run a cell. Otherwise the current
		/// state decides: browsing runs the selected cell, and moving drops the held item.
		/// </summary>
		private void ClickOnSmartGrid()
		{
			if (IsWaitCloseContextMenu)
			{
				IsWaitCloseContextMenu = false;
				return;
			}
			currentState.DoDefaultAction();
		}

		private void ShowAddingMenu()
		{
			ContextMenuNew.Show(this, new Point(Control.MousePosition.X, Control.MousePosition.Y));
		}

		private void ShowContactMenu()
		{
			ContextMenuContact.Show(this, new Point(Control.MousePosition.X, Control.MousePosition.Y));
		}

		/// <summary>
		/// The new contact is placed at the selected cell and starts with the empty avatar key; the
		/// viewer handles picking and adding the contact.
		/// </summary>
		private void AddNewContact()
		{
			IsOpenedChildDialog = true;
			PlanarInfo defaultPlanInfo = new PlanarInfo(smartListView.SelectedColIndx, smartListView.SelectedRowIndx);
			ContactTreeItemDefiner definer = new ContactTreeItemDefiner(defaultPlanInfo, "@EmptyAvatart");
			contactViewer.SelectContactByStdContactAndAnd(definer);
			IsOpenedChildDialog = false;
		}

		private void AddNewFolder()
		{
			IsOpenedChildDialog = true;
			string imgKey = "@Folder";
			IDrawer drawer = FindDrawerByName(imgKey);
			EditFolderForm appForm = new EditFolderForm(drawer, contactViewer.DrawerFactory);
			appForm.TargetImageWidth = smartListView.CellWidth;
			appForm.TargetImageHeight = smartListView.CellHeight;
			AppearanceAbstractTreeItem defaultAppearance = GetFolderDefaultAppearance();
			appForm.AssignToAppearance(defaultAppearance);
			if (appForm.ShowDialog() == DialogResult.OK)
			{
				QuickCallTreeFolder folder = new QuickCallTreeFolder();
				PlanarInfo planInf = new PlanarInfo(smartListView.SelectedColIndx, smartListView.SelectedRowIndx);
				folder.PlanarInfo = planInf;
				folder.ImageKey = imgKey;
				if (appForm.ImgHasChanged)
				{
					folder.ImageKey = RegisterSelectedImage(appForm);
				}
				if (appForm.HasChangedAppearance)
				{
					folder.AppearanceAbstractTreeItem.AssignTo(appForm.GenSelectedAppearance());
				}
				folder.Name = appForm.FolderName;
				contactViewer.Browser.AddFolderCallItem(folder);
			}
			appForm.Dispose();
			appForm = null;
			IsOpenedChildDialog = false;
		}

		private AppearanceAbstractTreeItem GetFolderDefaultAppearance()
		{
			AppearanceAbstractTreeItem defaultAppearance = GetApplicationDefaultAppearance();
			defaultAppearance.ImageOption = ShowingImageOption.Show;
			return defaultAppearance;
		}

		/// <summary>
		/// The nested initializers set members on the TextDock and ImageDock objects that the new
		/// instance already holds; they do not create new docks.
		/// </summary>
		private AppearanceAbstractTreeItem GetApplicationDefaultAppearance()
		{
			return new AppearanceAbstractTreeItem()
			{
				TextOption = ShowingTextOption.ImageDisableText,
				TextDock = {Horizontal = DockHorizontal.Center, Vertical = DockVertical.Bottom},

				ImageOption = ShowingImageOption.Show,
				ImageDock = {Horizontal = DockHorizontal.Center, Vertical = DockVertical.Center}
			};
		}

		/// <summary>
		/// Returns null when no drawer is known for the key; otherwise it returns a bitmap of the
		/// drawer's size with the drawer painted into it.
		/// </summary>
		private Image CreateImageByKey(string defImgKey)
		{
			IDrawer drawer = contactViewer.ImageDrawerProvider.GetDrawerByKey(defImgKey);
			Image image = null;

			if (drawer != null)
			{
				image = new Bitmap(drawer.Width, drawer.Height);
				Graphics g = Graphics.FromImage(image);
				drawer.Draw(g, 0, 0, image.Width, image.Height);
			}
			return image;
		}

		private void RefreshSelectedContact()
		{
			contactViewer.UpdateContactByStdContact(SelectedContactInf);
		}
		
		/// <summary>
		/// Requires a contact to be selected, because the cast result is dereferenced. On OK the
		/// four name parts are written back, and an empty nick is rebuilt from the name, patronymic
		/// and surname joined by spaces; for example, "A", "B" and "C" give "A B C".
		/// </summary>
		private void EditContact()
		{
			IsOpenedChildDialog = true;
			ContactTreeItem abstractTreeItem = SelectedAbstractTreeItem as ContactTreeItem;
			ContactInf contactInf = abstractTreeItem.ContactInf;
			IDrawer defaultDrawer = FindDrawerByName(abstractTreeItem.ImageKey);

			EditContactForm appForm = new EditContactForm(defaultDrawer, contactViewer.DrawerFactory);
			appForm.TargetImageWidth = smartListView.CellWidth;
			appForm.TargetImageHeight = smartListView.CellHeight;
			appForm.ContactInfo.Nick = contactInf.Nick;
			appForm.ContactInfo.Surname = contactInf.Surname;
			appForm.ContactInfo.Name = contactInf.Name;
			appForm.ContactInfo.Patronim = contactInf.Patronim;
			
			appForm.AssignToAppearance(abstractTreeItem.AppearanceAbstractTreeItem);
			if (appForm.ShowDialog() == DialogResult.OK)
			{
				contactInf.Nick = appForm.ContactInfo.Nick;
				contactInf.Surname = appForm.ContactInfo.Surname;
				contactInf.Name = appForm.ContactInfo.Name;
				contactInf.Patronim = appForm.ContactInfo.Patronim;
				if (string.IsNullOrEmpty(contactInf.Nick))
				{
					contactInf.Nick += appForm.ContactInfo.Name;
					contactInf.Nick += " " + appForm.ContactInfo.Patronim;
					contactInf.Nick += " " + appForm.ContactInfo.Surname;
				}

				if (appForm.ImgHasChanged)
				{
					abstractTreeItem.ImageKey = RegisterSelectedImage(appForm);
				}
				if (appForm.HasChangedAppearance)
				{
					abstractTreeItem.AppearanceAbstractTreeItem.AssignTo(appForm.GenSelectedAppearance());
				}
				contactViewer.Browser.UpdateAbstractTreeItem(abstractTreeItem);
			}
			appForm.Dispose();
			IsOpenedChildDialog = false;
		}

		private void EditIndicator()
		{
			
		}

		/// <summary>
		/// Requires a selected folder. On OK the image and appearance are replaced only if they
		/// changed, while the name is always written back.
		/// </summary>
		private void EditFolder()
		{
			IsOpenedChildDialog = true;
			QuickCallTreeFolder abstractTreeItem = SelectedAbstractTreeItem as QuickCallTreeFolder;
			IDrawer defaultDrawer = FindDrawerByName(abstractTreeItem.ImageKey);

			EditFolderForm appForm = new EditFolderForm(defaultDrawer, contactViewer.DrawerFactory);
			appForm.TargetImageWidth = smartListView.CellWidth;
			appForm.TargetImageHeight = smartListView.CellHeight;
			appForm.FolderName = abstractTreeItem.Name;
			appForm.AssignToAppearance(abstractTreeItem.AppearanceAbstractTreeItem);
			if (appForm.ShowDialog() == DialogResult.OK)
			{
				if (appForm.ImgHasChanged)
				{
					abstractTreeItem.ImageKey = RegisterSelectedImage(appForm);
				}
				if (appForm.HasChangedAppearance)
				{
					abstractTreeItem.AppearanceAbstractTreeItem.AssignTo(appForm.GenSelectedAppearance());
				}
				abstractTreeItem.Name = appForm.FolderName;
				contactViewer.Browser.UpdateAbstractTreeItem(this.SelectedAbstractTreeItem);
			}
			appForm.Dispose();
			appForm = null;
			IsOpenedChildDialog = false;
		}

		/// <summary>
		/// Fast adding: the form runs only its application picker, starting in the Programs menu
		/// folder, instead of the full dialog.
		/// </summary>
		private void AddNewShellItem()
		{
			AddNewShellItem(string.Empty, string.Empty, Folders.ProgramsMenuFolder(), true);
		}

		/// <summary>
		/// The name falls back to the file name of the path when the form's name is empty; for
		/// example, \Windows\calc.exe gives calc.exe. The item is placed at the selected cell with
		/// the appearance the form produced.
		/// </summary>
		private void AddNewShellItem(string defaultName, string defaultAppPath, string defaultFindPath, bool fastAdding)
		{
			IsOpenedChildDialog = true;
			string imgKey = "@ShellItem";
			IDrawer drawer = FindDrawerByName(imgKey);
			EditApplicationForm appForm = new EditApplicationForm();
			appForm.TargetImageWidth = smartListView.CellWidth;
			appForm.TargetImageHeight = smartListView.CellHeight;
			appForm.DefualtImageDrawer = drawer;
			appForm.CurrentImageDrawer = drawer;
			appForm.DrawerFactory = contactViewer.DrawerFactory;
			appForm.InitDirectory = defaultFindPath;
			appForm.TargetImageWidth = smartListView.CellWidth;
			appForm.TargetImageHeight = smartListView.CellHeight;
			AppearanceAbstractTreeItem defaultAppearance = GetApplicationDefaultAppearance();
			appForm.AssignToAppearance(defaultAppearance);
			if (!string.IsNullOrEmpty(defaultAppPath))
				appForm.AppPath = defaultAppPath;
			
			// The result stays Cancel unless the picker or the dialog returns OK.
			DialogResult result = DialogResult.Cancel;
			if (fastAdding)
			{
				result = appForm.SelectApplication();
			}
			else
			{
				result = appForm.ShowDialog();
			}
			if (result == DialogResult.OK)
			{
				ShellItemInf shellInf = new ShellItemInf();
				if (appForm.ImgHasChanged)
				{
					shellInf.ImageKey = RegisterSelectedImage(appForm);
				}
				else
				{
					shellInf.ImageKey = imgKey;
				}
				shellInf.ExecPath = appForm.AppPath;
				if (string.IsNullOrEmpty(appForm.AppName))
				{
					shellInf.Name = System.IO.Path.GetFileName(appForm.AppPath);
				}
				else
				{
					shellInf.Name = appForm.AppName;
				}
				shellInf.ExecParams = appForm.AppParams;

				PlanarInfo planInf = new PlanarInfo(smartListView.SelectedColIndx, smartListView.SelectedRowIndx);
				defaultAppearance = appForm.GenSelectedAppearance();
				contactViewer.Browser.AddApplicationCallItem(shellInf, planInf, defaultAppearance);
				
			}
			appForm.Dispose();
			appForm = null;
			IsOpenedChildDialog = false;
		}

		/// <summary>
		/// Prefers the resized image over the file name. With neither one, an empty key is returned
		/// and the caller stores it.
		/// </summary>
		private string RegisterSelectedImage(EditCallItemForm appForm)
		{
			if (appForm.ResizedImage != null)
			{
				return contactViewer.ReqisterAvatarAsIs(appForm.ResizedImage);
			}

			if (!string.IsNullOrEmpty(appForm.ImageFileName))
			{
				return contactViewer.ReqisterAvatarAsIs(appForm.ImageFileName);
			}

			return string.Empty;
		}

		/// <summary>
		/// Indicator cells center the image and put the text at the bottom center; the viewer does
		/// the choosing and adding.
		/// </summary>
		protected void AddIndicator()
		{
			IsOpenedChildDialog = true;
			PlanarInfo planInf = new PlanarInfo(smartListView.SelectedColIndx, smartListView.SelectedRowIndx);
			AppearanceAbstractTreeItem defaultAppearance = new AppearanceAbstractTreeItem();
			defaultAppearance.ImageDock.Vertical = DockVertical.Center;
			defaultAppearance.ImageDock.Horizontal = DockHorizontal.Center;
			defaultAppearance.TextDock.Vertical = DockVertical.Bottom;
			defaultAppearance.TextDock.Horizontal = DockHorizontal.Center;

			contactViewer.SelectIndicator(planInf, defaultAppearance);

			IsOpenedChildDialog = false;
		}

		private void addNewUrl()
		{
			this.AddNewShellItem(string.Empty, "http://", Folders.FavoritesFolder(), false);
		}

		/// <summary>
		/// Requires a selected shell item. On OK the name, parameters and path are always written
		/// back, and the image and appearance only when they changed.
		/// </summary>
		private void EditShellItem()
		{
			IsOpenedChildDialog = true;
			ShellCallTreeNode abstractTreeItem = SelectedAbstractTreeItem as ShellCallTreeNode;
			IDrawer defaultDrawer = FindDrawerByName(abstractTreeItem.ImageKey);

			EditApplicationForm appForm = new EditApplicationForm();
			appForm.TargetImageWidth = smartListView.CellWidth;
			appForm.TargetImageHeight = smartListView.CellHeight;
			appForm.DefualtImageDrawer = defaultDrawer;
			appForm.CurrentImageDrawer = defaultDrawer;
			appForm.DrawerFactory = contactViewer.DrawerFactory;
			appForm.AppName = abstractTreeItem.ShellInf.Name;
			appForm.AppPath = abstractTreeItem.ShellInf.ExecPath;
			appForm.AppParams = abstractTreeItem.ShellInf.ExecParams;
			appForm.TargetImageWidth = smartListView.CellWidth;
			appForm.TargetImageHeight = smartListView.CellHeight;
			appForm.AssignToAppearance(abstractTreeItem.AppearanceAbstractTreeItem);
			if (appForm.ShowDialog() == DialogResult.OK)
			{
				abstractTreeItem.ShellInf.Name = appForm.AppName;
				abstractTreeItem.ShellInf.ExecParams = appForm.AppParams;
				abstractTreeItem.ShellInf.ExecPath = appForm.AppPath;
				if (appForm.ImgHasChanged)
				{
					abstractTreeItem.ImageKey = RegisterSelectedImage(appForm);
				}
				if (appForm.HasChangedAppearance)
				{
					abstractTreeItem.AppearanceAbstractTreeItem.AssignTo(appForm.GenSelectedAppearance());
				}
				contactViewer.Browser.UpdateAbstractTreeItem(this.SelectedAbstractTreeItem);
			}
			appForm.Dispose();
			appForm = null;
			IsOpenedChildDialog = false;
		}

		private IDrawer FindDrawerByName(string imgKey)
		{
			return contactViewer.ImageDrawerProvider.GetDrawerByKey(imgKey);
		}

		private void ShowParentFolder()
		{
			contactViewer.Browser.OpenParentCurrentCallItem();
		}

		/// <summary>
		/// Without a selection nothing happens; otherwise the cell's value is handed to the browser
		/// as a tree item.
		/// </summary>
		private void RemoveSelectedItem()
		{
			if (this.smartListView.SelectedCellItem == null)
				return;
			AbstractTreeItem item = this.smartListView.SelectedCellItem.Value as AbstractTreeItem;
			contactViewer.Browser.RemoveCallItem(item);
		}

		private void menuItem1_Click(object sender, EventArgs e)
		{
			PhoneSelectedContact();
		}

		/// <summary>
		/// Calls the contact's default number type, and Phone stores that type back as the default
		/// and updates the menu check marks.
		/// </summary>
		protected void PhoneSelectedContact()
		{
			if (this.smartListView.SelectedCellItem == null)
				return;
			this.Phone(SelectedContactInf, SelectedContactInf.DefaultPhoneType);
		}
		private void menuItem2_Click(object sender, EventArgs e)
		{
			AddNewContact();
		}

		private void menuItem1_Click_1(object sender, EventArgs e)
		{
			AddNewFolder();
		}

		private void menuItemUp_Click(object sender, EventArgs e)
		{
			ShowParentFolder();
		}

		private void menuItemRemove_Click(object sender, EventArgs e)
		{
			RemoveSelectedItem();
		}


		private void menuItem7_Click(object sender, EventArgs e)
		{
			CloseApps();
		}

		private void CloseApps()
		{
			this.Close();
		}

		private void menuItem5_Click(object sender, EventArgs e)
		{
			RemoveSelectedItem();
		}

		private void smartListView_SelectionChanged(object sender, SmartControls.SelectionChangedEventArgs evntArgs)
		{
			UpdateSelectedItemMenu();
		}

		/// <summary>
		/// The fallback menu is set on every path before DoOpenDialog, so any menu an executable
		/// cell sets there replaces it.
		/// </summary>
		private void UpdateSelectedItemMenu()
		{
			CellItem cell = smartListView.SelectedCellItem;
			if (cell == null)
			{
				this.smartListView.ContextMenu = ContextMenuNew;
				return;
			}
			ExecutableCellGrid execCell = smartListView.SelectedCellItem as ExecutableCellGrid;
			if (execCell != null)
			{
				this.smartListView.ContextMenu = ContextMenuNew;
				execCell.DoOpenDialog();
				return;
			}


			this.smartListView.ContextMenu = ContextMenuNew;
		}

		private void doOpenShellContextMenu()
		{
			this.smartListView.ContextMenu = contextMenuShellItem;
		}

		private void doOpenFolderContextMenu()
		{
			this.smartListView.ContextMenu = ContextMenuFolder;
		}

		private void doOpenIndicatorContextMenu()
		{
			this.smartListView.ContextMenu = this.contextMenuIndicator;
		}

		private void UpdateFullscreenIndicators()
		{
		}

		private void doOpenAddingContextMenu()
		{
			this.smartListView.ContextMenu = ContextMenuNew;
		}

		/// <summary>
		/// Requires a contact selection. The "Call to" and "SMS to" sub-menus are rebuilt from the
		/// contact's non-empty numbers in home, work, mobile order, and they are disabled when the
		/// contact has only one number. For example, a contact with work and mobile numbers gets
		/// two entries in each sub-menu and no home entry.
		/// </summary>
		private void doOpenContactContextMenu()
		{
			SpeedDial.Shell.DataValue.ContactInf inf = (this.SelectedAbstractTreeItem as ContactTreeItem).ContactInf;
			this.smartListView.ContextMenu = this.ContextMenuContact;
			this.menuItemPhoneTo.MenuItems.Clear();
			this.menuItemPhoneTo.Enabled = !inf.IsHasOneNumber;
			this.menuItemSendSmsTo.MenuItems.Clear();
			this.menuItemSendSmsTo.Enabled = !inf.IsHasOneNumber;
			if (!string.IsNullOrEmpty(inf.HomePhoneNumber))
			{
				this.menuItemPhoneToHome.Text = string.Format(TranslateString.HomePhoneMenuItem, inf.HomePhoneNumber);
				this.menuItemSmsToHome.Text = string.Format(TranslateString.HomePhoneMenuItem, inf.HomePhoneNumber);
				this.menuItemPhoneTo.MenuItems.Add(this.menuItemPhoneToHome);
				this.menuItemSendSmsTo.MenuItems.Add(this.menuItemSmsToHome);
			}
			if (!string.IsNullOrEmpty(inf.WorkPhoneNumber))
			{
				this.menuItemPhoneToWork.Text = string.Format(TranslateString.WorkPhoneMenuItem, inf.WorkPhoneNumber);
				this.menuItemSmsToWork.Text = string.Format(TranslateString.WorkPhoneMenuItem, inf.WorkPhoneNumber);
				this.menuItemPhoneTo.MenuItems.Add(this.menuItemPhoneToWork);
				this.menuItemSendSmsTo.MenuItems.Add(this.menuItemSmsToWork);
			}
			if (!string.IsNullOrEmpty(inf.MobilePhoneNumber))
			{
				this.menuItemPhoneToMobile.Text = string.Format(TranslateString.MobilePhoneMenuItem, inf.MobilePhoneNumber);
				this.menuItemSmsToMobile.Text = string.Format(TranslateString.MobilePhoneMenuItem, inf.MobilePhoneNumber);
				this.menuItemPhoneTo.MenuItems.Add(this.menuItemPhoneToMobile);
				this.menuItemSendSmsTo.MenuItems.Add(this.menuItemSmsToMobile);
			}
			UpdateDefaultPhoneCheckedMenuItem(inf);
		}

		/// <summary>
		/// The top items show the default number, and the check marks in both sub-menus mirror
		/// DefaultPhoneType; for example, WorkPhone checks only the two work items.
		/// </summary>
		private void UpdateDefaultPhoneCheckedMenuItem(ContactInf contactInf)
		{
			this.menuItemPhone.Text = string.Format(TranslateString.PhoneMenuItem, contactInf.DefaultPhoneNumber);
			this.menuItemSendSms.Text = string.Format(TranslateString.SmsMenuItem, contactInf.DefaultPhoneNumber);
			this.menuItemPhoneToHome.Checked = this.menuItemSmsToHome.Checked = contactInf.DefaultPhoneType == PhoneNumberType.HomePhone;
			this.menuItemPhoneToWork.Checked = this.menuItemSmsToWork.Checked = contactInf.DefaultPhoneType == PhoneNumberType.WorkPhone;
			this.menuItemPhoneToMobile.Checked = this.menuItemSmsToMobile.Checked = contactInf.DefaultPhoneType == PhoneNumberType.MobilePhone;
		}

        private void menuItemNewApp_Click(object sender, EventArgs e)
        {
            AddNewShellItem();
        }

        private void menuItem24_Click(object sender, EventArgs e)
        {
            PhoneSelectedContact();
        }

        private void menuItem20_Click(object sender, EventArgs e)
        {
            RemoveSelectedItem();
        }

        private void menuItem18_Click(object sender, EventArgs e)
        {
            AssignImageToContact();
        }

        /// <summary>
        /// Passes the selected contact, or null when the selection is not a contact, to the
        /// viewer's image picker.
        /// </summary>
        private void AssignImageToContact()
        {
            IsOpenedChildDialog = false;
            ContactTreeItem contact = this.SelectedAbstractTreeItem as ContactTreeItem;
            contactViewer.SelectImageToContactItem(contact);
            IsOpenedChildDialog = true;
        }

        /// <summary>
        /// Stores new grid counts on the current level and redraws it.
        /// </summary>
        private void SetGrigSize(int colCount, int rowCount)
        {
            contactViewer.Browser.SetCurrentPlanarContransts(colCount, rowCount);
            RefreshCurrentItems();
        }

		private void smartListView_GotFocus(object sender, EventArgs e)
		{
		}

		private void ContextMenuContact_Popup(object sender, EventArgs e)
		{
			ShowSelectedCellPopUpMenu();
		}

		/// <summary>
		/// Runs on every context menu popup. The wait flag pauses auto-hide and arms the 10000 ms
		/// waiter, the cell under the pointer becomes the selection so the menu acts on it, and the
		/// hover highlight is cleared.
		/// </summary>
		protected void ShowSelectedCellPopUpMenu()
		{
			IsWaitCloseContextMenu = true;
			smartListView.SelectByCurrentMousePosition();
			smartListView.OnMousePointDisapered();
		}

		

		/// <summary>
		/// Up and Down both flip the screen mode, while Left and Right act like a stroke in that
		/// direction, animation included.
		/// </summary>
		private void smartListView_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Up:
					ToggleScreenState();
					break;
				case Keys.Down:
					ToggleScreenState();
					break;
				case Keys.Left:
					smartListView_StrokeTouth(StrokeDirection.Left);
					break;
				case Keys.Right:
					smartListView_StrokeTouth(StrokeDirection.Right);
					break;

			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
		}

		/// <summary>
		/// Left empty so the form skips erasing its background; the list view is docked to fill the
		/// client area.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		private void ToggleScreenState()
		{
			if (_isKeepFullScreen == true)
			{
				ToNormalScreen();
			}
			else
			{
				ToFullScreen();
			}
		}

		/// <summary>
		/// The menu is taken off around the shell call and then put back, so the normal-size window
		/// keeps its menu bar.
		/// </summary>
		private void ToNormalScreen()
		{
			WindowState = FormWindowState.Normal;
			_isKeepFullScreen = false;
			Menu = null;
			CoreShellUnManagmentExtension.NormalScreen(this.Handle);
			Menu = mainMenu;
		}

		#region menu


		/// <summary>
		/// DoEvents lets pending window messages run first. Smart cells, which include command and
		/// item cells, run their own action; a tree item in any other cell is dispatched by kind,
		/// so a contact is called, a folder opened and a shell item run. Exceptions are shown in a
		/// dialog instead of being passed on.
		/// </summary>
		internal void doDefaultActionOnSelected()
		{
			try
			{
				Application.DoEvents();
				
				if (smartListView.SelectedCellItem is SmartCellItem)
				{
					SmartCellItem smartCell = smartListView.SelectedCellItem as SmartCellItem;
					smartCell.DoAction();
				}
				else if (SelectedAbstractTreeItem != null)
				{
					if (SelectedContactInf != null)
					{
						PhoneSelectedContact();
					}
					else if (SelectedTreeFolder != null)
					{
						OpenSelectedItem();
					}
					else if (SelectedAbstractTreeItem is ShellCallTreeNode)
					{
						ExecuteSelectedShellItem();
					}
				}
			}
			catch (Exception ex)
			{
				MivaTroEnviromentConfig.DialogHelper.ShowDialogException(ex, Properties.Resources.DebugId);
			}
		}

		/// <summary>
		/// A path counts as runnable when it is an existing folder or file, or when it contains
		/// "//" as web links do. Folders open in fexplore.exe and anything else starts with its
		/// parameters. A Win32Exception from starting is dropped silently, other errors are shown,
		/// and in every case the app is marked as left. A path that fails all three checks leads to
		/// an offer to edit it instead.
		/// </summary>
		private void ExecuteSelectedShellItem()
		{
			ShellCallTreeNode abstractTreeItem = SelectedAbstractTreeItem as ShellCallTreeNode;
			if (abstractTreeItem == null)
				return;

			if (Directory.Exists(abstractTreeItem.ShellInf.ExecPath) ||
			    File.Exists(abstractTreeItem.ShellInf.ExecPath) ||
			    abstractTreeItem.ShellInf.ExecPath.IndexOf("//") != -1)
			{
				try
				{
					if (Directory.Exists(abstractTreeItem.ShellInf.ExecPath))
					{
						Process.Start("fexplore.exe", abstractTreeItem.ShellInf.ExecPath);
					}
					else
					{
						ProcessStartInfo startInf = new ProcessStartInfo(abstractTreeItem.ShellInf.ExecPath, abstractTreeItem.ShellInf.ExecParams);

						Process.Start(startInf);
					}
				}
				catch (System.ComponentModel.Win32Exception)
				{
				}
				catch (Exception ex1)
				{
					MivaTroEnviromentConfig.DialogHelper.ShowDialogException(ex1, Properties.Resources.DebugId);
				}
				this.NotifExitFromThisApp();
			}
			else
			{
				IsOpenedChildDialog = true;
				
				if (MessageBox.Show("Path " + abstractTreeItem.ShellInf.ExecPath + " was not found \nWould You Like Edit Path?", "Information",
				                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) ==
				    DialogResult.Yes)
				{
					this.EditShellItem();
				}
				IsOpenedChildDialog = false;
			}
		}

		/// <summary>
		/// The animation buffer is regrown because full screen can enlarge the client area, and the
		/// list view resizes to match; the menu bar stays off.
		/// </summary>
		private void ToFullScreen()
		{
			_isKeepFullScreen = true;
			WindowState = FormWindowState.Maximized;
			Menu = null;
			CoreShellUnManagmentExtension.FullScreen(this.Handle);
			ReCreateAnimSecondBuff();
			smartListView.UpdateSize();
		}

		#endregion

		/// <summary>
		/// Requires a tree item to be selected, since the result is dereferenced without a check.
		/// </summary>
		private AppearanceAbstractTreeItem SelectedAppearance
		{
			get { return SelectedAbstractTreeItem.AppearanceAbstractTreeItem; }
		}

		private void UpdateAppearanceSelectedCellItem()
		{
			contactViewer.Browser.UpdateAbstractTreeItem(SelectedAbstractTreeItem);
		}

		/// <summary>
		/// Maps each vertical and horizontal pair to the matching Align; an unknown value on either
		/// axis falls back to MiddleCenter.
		/// </summary>
		private Align DockToCellAlign(Dock dock)
		{
			switch (dock.Vertical)
			{
				case DockVertical.Top:
					switch (dock.Horizontal)
					{
						case DockHorizontal.Left:
							return Align.TopLeft;
						case DockHorizontal.Center:
							return Align.TopCenter;
						case DockHorizontal.Right:
							return Align.TopRight;
					}
					break;
				case DockVertical.Center:
					switch (dock.Horizontal)
					{
						case DockHorizontal.Left:
							return Align.MiddleLeft;
						case DockHorizontal.Center:
							return Align.MiddleCenter;
						case DockHorizontal.Right:
							return Align.MiddleRight;
					}
					break;
				case DockVertical.Bottom:
					switch (dock.Horizontal)
					{
						case DockHorizontal.Left:
							return Align.BottomLeft;
						case DockHorizontal.Center:
							return Align.BottomCenter;
						case DockHorizontal.Right:
							return Align.BottomRight;
					}
					break;
				default:
					break;
			}
			return Align.MiddleCenter;
		}

		/// <summary>
		/// Copies the item's image, name and alignment into the cell and keeps the item as the
		/// cell's Value, which the selection helpers and the moving state read back.
		/// </summary>
		private void AssignAbstractApearanceTreeItemToCellItem(AbstractTreeItem abstractTreeItem, CellItem cellItem)
		{
			cellItem.UpImageKey = abstractTreeItem.ImageKey;
			cellItem.Title = abstractTreeItem.Name;
			cellItem.Value = abstractTreeItem;
			cellItem.overColor = SettingsProvider.GridCellOverColor;

			cellItem.TextAlign = DockToCellAlign(abstractTreeItem.AppearanceAbstractTreeItem.TextDock);
			cellItem.ImageAlign = DockToCellAlign(abstractTreeItem.AppearanceAbstractTreeItem.ImageDock);

			// Contacts without an image share "@abstract_avatar", and its load is requested only
			// once per form.
			if (abstractTreeItem is ContactTreeItem && string.IsNullOrEmpty(abstractTreeItem.ImageKey))
			{
				cellItem.UpImageKey = "@abstract_avatar";
				if (!this._hasAbstrAvtartReqLoaded)
				{
					this._hasAbstrAvtartReqLoaded = true;
					contactViewer.ReguestLoadThumbs(new string[] { cellItem.UpImageKey as string });
				}
			}

			// Each font field falls back to the grid font on its own: no family uses the grid's
			// font name, and a size of 0 or less uses the grid's size. Errors from creating the
			// font are swallowed and leave the cell's previous font in place.
			try
			{
				if (abstractTreeItem.AppearanceAbstractTreeItem.FontInfo.IsEmpty == false)
				{
					string fontFamilyName = string.IsNullOrEmpty(abstractTreeItem.AppearanceAbstractTreeItem.FontInfo.FamilyName)
						? smartListView.Font.Name
						: abstractTreeItem.AppearanceAbstractTreeItem.FontInfo.FamilyName;
					float fontSize = abstractTreeItem.AppearanceAbstractTreeItem.FontInfo.Size > 0
						? abstractTreeItem.AppearanceAbstractTreeItem.FontInfo.Size
						: smartListView.Font.Size;
					FontStyle fStyle = abstractTreeItem.AppearanceAbstractTreeItem.FontInfo.FontStyle;
					cellItem.Font = new Font(fontFamilyName, fontSize, fStyle);
				}
				else
				{
					cellItem.Font = null;
				}


			}
			catch (Exception)
			{
			}
			// Runs after the avatar substitution, so DontShowAlways hides even the default avatar.
			// ImageDisablingText is true for every text option except ShowAlways.
			cellItem.UpImageKey =
				abstractTreeItem.AppearanceAbstractTreeItem.ImageOption == ShowingImageOption.DontShowAlways
					? null
					: cellItem.UpImageKey;
			cellItem.ImageDisablingText =
				abstractTreeItem.AppearanceAbstractTreeItem.TextOption != ShowingTextOption.ShowAlways;
		}


		private void menuItemTextToCenter_Click(object sender, EventArgs e)
		{
			SelectedAppearance.TargetTextDock.Vertical = DockVertical.Center;
			UpdateAppearanceSelectedCellItem();
		}

		private void menuItemTextToBottom_Click(object sender, EventArgs e)
		{
			SelectedAppearance.TargetTextDock.Vertical = DockVertical.Bottom;
			UpdateAppearanceSelectedCellItem();
		}

		private void menuItemTextToTop_Click(object sender, EventArgs e)
		{
			SelectedAppearance.TargetTextDock.Vertical = DockVertical.Top;
			UpdateAppearanceSelectedCellItem();
		}

		/// <summary>
		/// Toggles by the sender's check mark: a checked item switches to ImageDisableText and an
		/// unchecked one to ShowAlways, and the change is then saved through the browser.
		/// </summary>
		private void menuItemShowText_Click(object sender, EventArgs e)
		{
			MenuItem menuItem = sender as MenuItem;
			if (menuItem.Checked)
			{
				SelectedAppearance.TargetTextOption = ShowingTextOption.ImageDisableText;
				menuItem.Checked = false;
				UpdateAppearanceSelectedCellItem();
			}
			else
			{
				SelectedAppearance.TargetTextOption = ShowingTextOption.ShowAlways;
				menuItem.Checked = true;
				UpdateAppearanceSelectedCellItem();
			}
		}

		private void menuItemSendSms_Click(object sender, EventArgs e)
		{
			SendSmsToSeletectedContact();
		}

		private void SendSmsToSeletectedContact()
		{
			this.SmsTo(SelectedContactInf.DefaultPhoneNumber);
		}

		private void menuItem4_Click(object sender, EventArgs e)
		{
			RemoveSelectedItem();
		}

		private void menuItem13_Click_1(object sender, EventArgs e)
		{
			EditFolder();
		}

		private void menuItemPageAppearanceEdit_Click(object sender, EventArgs e)
		{
			EditPageAppearance();
		}

		/// <summary>
		/// The dialog opens with the grid's current look. On OK every value goes to the settings,
		/// font and colors apply at once, the background image changes only when the dialog reports
		/// a change, and the settings are saved. The finally block disposes the form and clears the
		/// dialog flag even if something throws.
		/// </summary>
		public void EditPageAppearance()
		{
			IsOpenedChildDialog = true;
			PageEditForm pageEdit = null;
			try
			{
				pageEdit = new PageEditForm();
				pageEdit.SelectedGridLineColor = smartListView.GridSecondLineColor;
				pageEdit.SelectedFontName = smartListView.Font.Name;
				pageEdit.SelectedFontSize = (int) smartListView.Font.Size;
				pageEdit.SelectedFontStyle = smartListView.Font.Style;
				pageEdit.SelectedTextColor = smartListView.ForeColor;
				pageEdit.SelecedBackGroundColor = smartListView.BackColor;
				pageEdit.IsShowGrid = SettingsProvider.IsGridShow;
				pageEdit.DrawerFactory = contactViewer.DrawerFactory;
				pageEdit.DefualtImageDrawer = FindDrawerByName(smartListView.BackGroundImageKey as string);

				DialogResult dlgRes = pageEdit.ShowDialog();

				if (dlgRes == DialogResult.OK)
				{
					SettingsProvider.GridBackGroundColor = pageEdit.SelecedBackGroundColor;
					SettingsProvider.GridLineColor = pageEdit.SelectedGridLineColor;
					SettingsProvider.GridTextColor = pageEdit.SelectedTextColor;
					SettingsProvider.GridFontName = pageEdit.SelectedFontName;
					SettingsProvider.GridFontSize = pageEdit.SelectedFontSize;
					SettingsProvider.GridFontStyle = pageEdit.SelectedFontStyle;
					SettingsProvider.IsGridShow = pageEdit.IsShowGrid;
					UpdateGridFontBySettings();
					UpdateGridAppearance();
					if (pageEdit.BgImgHasChanged)
					{
						SettingsProvider.GridBackGroundImageSettings.ImageFileName = pageEdit.BackGroundFileName;
						UpdateGridBackGround();
					}
					SettingsProvider.Save();
				}
			}
			finally
			{
				if (pageEdit != null)
					pageEdit.Dispose();
				pageEdit = null;
				IsOpenedChildDialog = false;
			}
		}

		/// <summary>
		/// Skipped when the name is empty or the size is 2 or less; for example, a size of 2 keeps
		/// the current font. The replaced font is disposed once the list view holds the new one.
		/// </summary>
		private void UpdateGridFontBySettings()
		{
			if (!string.IsNullOrEmpty(SettingsProvider.GridFontName) &&
			    SettingsProvider.GridFontSize > 2)
			{
				Font font = new Font(SettingsProvider.GridFontName, SettingsProvider.GridFontSize,
				                     SettingsProvider.GridFontStyle);
				Font oldFont = smartListView.Font;
				smartListView.Font = font;
				if (smartListView.Font != oldFont)
					oldFont.Dispose();
			}
		}

		/// <summary>
		/// Overrides the grid font field by field from the shown level's appearance: the size when
		/// it is above -1, the family when it is set, and the style when it is not 0. So a level
		/// with Regular style, which is 0, leaves a bold grid font bold. Errors are shown rather
		/// than thrown.
		/// </summary>
		private void UpdateGridFontByCurrentItemAppereance()
		{
			try
			{
				if (contactViewer.Browser.CurrentLevelItem.AppearanceAbstractTreeItem.FontInfo.IsEmpty)
					return;
				float fontSize = smartListView.Font.Size;
				if (contactViewer.Browser.CurrentLevelItem.AppearanceAbstractTreeItem.FontSize > -1)
				{
					fontSize = contactViewer.Browser.CurrentLevelItem.AppearanceAbstractTreeItem.FontSize;
				}
				string fontName = smartListView.Font.Name;
				if (!string.IsNullOrEmpty(contactViewer.Browser.CurrentLevelItem.AppearanceAbstractTreeItem.FontInfo.FamilyName))
				{
					fontName = contactViewer.Browser.CurrentLevelItem.AppearanceAbstractTreeItem.FontInfo.FamilyName;
				}
				FontStyle style = smartListView.Font.Style;
				if (contactViewer.Browser.CurrentLevelItem.AppearanceAbstractTreeItem.FontInfo.FontStyle != 0)
				{
					style = contactViewer.Browser.CurrentLevelItem.AppearanceAbstractTreeItem.FontInfo.FontStyle;
				}

				Font font = new Font(fontName, fontSize, style);
				smartListView.Font = font;
			}
			catch (Exception ex)
			{
				MivaTroEnviromentConfig.DialogHelper.ShowDialogException(ex, Properties.Resources.DebugId);
			}
		}

		private void UpdateGridAppearance()
		{
			smartListView.BackColor = SettingsProvider.GridBackGroundColor;
			smartListView.ForeColor = SettingsProvider.GridTextColor;
			smartListView.ShowGrid = SettingsProvider.IsGridShow;
		}

		/// <summary>
		/// Ignored while an effect is running. Down, Right and Left first draw the current grid
		/// into the animation buffer, change the level or page, redraw, and then animate from the
		/// old image to the new back buffer; Down does nothing when the shown level is a page. Up
		/// animates from the grid to the desktop screenshot and minimizes when the effect ends.
		/// </summary>
		private void smartListView_StrokeTouth(StrokeDirection direction)
		{
			if (_animating)
				return;
			smartListView.OnMousePointDisapered();
			Image buffImage;
			switch (direction)
			{
				case StrokeDirection.Down:
					if (pageController.IsPage(contactViewer.Browser.CurrentLevelItem))
						break;
					_animating = true;
					// Draw the first image into second graphics object. This is an update and isnt the real first image.
					smartListView.DrawTo(fisrtAnimationImgGraphics);
					ShowParentFolder();
					smartListView.Redraw();
					buffImage = smartListView.BackBuffer;
					StartAnimation(fisrtAnimationImg, buffImage, AnimateOption.InToOut);
					break;
				case StrokeDirection.Up:
					_animating = true;
					buffImage = smartListView.BackBuffer;
					// The handler removes itself on its first run, so it minimizes once for this
					// stroke and does not fire after later page animations.
					EventHandler onAnimFinish = null;
					onAnimFinish = delegate(object sender, EventArgs eventArgs)
					{
						effectManager.AnimationFinished -= onAnimFinish;
						this.Minimize();
					};
					effectManager.AnimationFinished += onAnimFinish;
					StartAnimation(buffImage, winDesctopScreenShotBuffer, AnimateOption.OutToIn);
					break;
				case StrokeDirection.Right:
					_animating = true;
					// Draw the first image into second graphics object. This is an update and isnt the real first image.
					smartListView.DrawTo(fisrtAnimationImgGraphics);
					OpenNextPage();
					smartListView.Redraw();
					buffImage = smartListView.BackBuffer;
					StartAnimation(fisrtAnimationImg, buffImage, AnimateOption.LeftToRight);
					break;
				case StrokeDirection.Left:
					_animating = true;
					// Draw the first image into second graphics object. This is an update and isnt the real first image.
					smartListView.DrawTo(fisrtAnimationImgGraphics);
					OpenPrevPage();
					smartListView.Redraw();
					buffImage = smartListView.BackBuffer;
					StartAnimation(fisrtAnimationImg, buffImage, AnimateOption.RightToLeft);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// The list view is hidden while the effect draws over the form, and
		/// animTransition_AnimationFinished makes it visible again.
		/// </summary>
		private void StartAnimation(Image firstImage, Image secondImage, AnimateOption slideDirect)
		{
			effectManager.InitEffect(firstImage, secondImage, slideDirect);
			effectManager.Start();
			smartListView.Visible = false;
		}

		private void animTransition_AnimationFinished(object sender, EventArgs e)
		{
			_animating = false;
			smartListView.Visible = true;
			smartListView.Focus();
		}

		protected void Minimize()
		{
			Minimize(false);
		}

		/// <summary>
		/// Marks the app as left, so reactivation plays the start-up effect and returns to full
		/// screen. With toNormal the form first leaves full screen; OnDeactivate passes true.
		/// </summary>
		protected void Minimize(bool toNormal)
		{
			NotifExitFromThisApp();
			
			if (toNormal)
			{
				ToNormalScreen();
			}
			
			CoreShellUnManagmentExtension.Minimize(this.Handle);
			_isMinized = true;
		}

		protected delegate void SimpleDelegate();
		
		/// <summary>
		/// Called from AutoHideWaiter's timer thread; Invoke runs Minimize on the UI thread and
		/// waits for it to finish.
		/// </summary>
		protected void ThreadSafeMinimaze()
		{
			if (this.InvokeRequired)
			{
				SimpleDelegate handler = new SimpleDelegate(Minimize);
				this.Invoke(handler);
			}
			else
			{
				Minimize();
			}
		}

		private void NotifExitFromThisApp()
		{
			_appHasClosed = true;
		}

		/// <summary>
		/// PrePare is guarded, so calling it on each activation does work only the first time.
		/// After the user has left the app, the start-up effect is reset and drawn from the grid
		/// back buffer onto the desktop context, full screen is restored and the flag is cleared;
		/// otherwise only full screen is restored. For example, after a call _appHasClosed is true,
		/// so returning plays the effect once.
		/// </summary>
		protected override void OnActivated(EventArgs e)
		{
			PrePare();
			this.inputPanel.Enabled = false;
			
			if (!this._appHasClosed)
			{
				SimpleDelegate handler = new SimpleDelegate(ToFullScreen);
				this.Invoke(handler);
			}
			if (_appHasClosed)
			{
				IsMinized = false;
				startUpEffect.Reset();
				startUpEffect.Init(smartListView.BackBuffer, winDesctopScreenShotGraphicsHDC);
				startUpEffect.OnDraw();
				this.ToFullScreen();
				_appHasClosed = false;
			}
			base.OnActivated(e);
			inputPanel.Enabled = false;
		}

		/// <summary>
		/// Auto-hide on deactivation skips open modal dialogs, which take activation from the form,
		/// and a form that is already minimized; otherwise the form leaves full screen and
		/// minimizes.
		/// </summary>
		protected override void OnDeactivate(EventArgs e)
		{
			if (SettingsProvider.GridActions.AutoHide && !IsOpenedChildDialog && !_isMinized)
				Minimize(true);
			base.OnDeactivate(e);
		}

        private void menuItem50_Click(object sender, EventArgs e)
        {
            IsOpenedChildDialog = true;
            ContactInf inf = this.SelectedContactInf;
            contactViewer.EditContactByStdContact(inf);

            IsOpenedChildDialog = false;
        }

        private void smartListView_MouseDown_1(object sender, MouseEventArgs e)
        {
        	IsWaitCloseContextMenu = false;
        }

        /// <summary>
        /// From browsing this activates movingState, which records the selected item; from the
        /// moving state it does nothing.
        /// </summary>
        private void ToMovingItemState()
        {
            currentState.ToState(movingState);
        }

        private void menuItem19_Click(object sender, EventArgs e)
        {
            ToMovingItemState();
        }

		/// <summary>
		/// Times 100 synchronous redraws and shows the elapsed span.
		/// </summary>
		private void menuItem36_Click(object sender, EventArgs e)
		{
			DateTime start = DateTime.Now;
			for (int i = 0; i < 100; i++)
			{
				smartListView.Redraw();
			}
			TimeSpan result = DateTime.Now - start;
			MessageBox.Show(" 100 repataints in " + result);
		}

		private void menuItem3_Click(object sender, EventArgs e)
		{
			RemoveSelectedItem();
		}

		private void menuItem5_Click_1(object sender, EventArgs e)
		{
			ToMovingItemState();
		}

		private void menuItem7_Click_1(object sender, EventArgs e)
		{
			RemoveSelectedItem();
		}

		private void menuItem4_Click_1(object sender, EventArgs e)
		{
			this.EditShellItem();
		}

		private void menuItemImageAlignToCenter_Click(object sender, EventArgs e)
		{
			SelectedAppearance.ImageDock.Vertical = DockVertical.Center;
			UpdateAppearanceSelectedCellItem();
		}

		private void menuItemImageAlignToTop_Click(object sender, EventArgs e)
		{
			SelectedAppearance.ImageDock.Vertical = DockVertical.Top;
			UpdateAppearanceSelectedCellItem();
		}

		private void menuItemAlignToBottom_Click(object sender, EventArgs e)
		{
			SelectedAppearance.ImageDock.Vertical = DockVertical.Bottom;
			UpdateAppearanceSelectedCellItem();
		}

		private void menuItemReg_Click(object sender, EventArgs e)
		{
			ShowRegistrationForm();
		}

		private void ShowRegistrationForm()
		{
			IsOpenedChildDialog = true;
			MivaTroEnviromentConfig.DialogHelper.ShowModalRegisterForm();
			IsOpenedChildDialog = false;
		}

		

		private void menuItemAbout_Click(object sender, EventArgs e)
		{
			ShowAboutForm();
		}

		private void ShowAboutForm()
		{
			this.IsOpenedChildDialog = true;
			ProductInfo aboutInfo =
				MivaTroEnviromentConfig.MivaTroSuiteRegistryConfigInfo.CreateComponentProductInfo(Properties.Resources.ProductSubRegistryKey);
			MivaTroEnviromentConfig.DialogHelper.ShowAboutDialog(UpdateCurrentLanguage, aboutInfo);
			this.IsOpenedChildDialog = false;
		}
		private void menuItemHomeSite_Click(object sender, EventArgs e)
		{
			GoToWebSite();
		}


		private void GoToWebSite()
		{
			ProductInfo suiteInfo = MivaTroEnviromentConfig.MivaTroSuiteEnviroments.CreateSuiteInfo();
			
			if (suiteInfo.WebLink.IndexOf("http://") == -1)
			{
				Process.Start("http://" + suiteInfo.WebLink, string.Empty);
			}
			else
			{
				Process.Start(suiteInfo.WebLink, string.Empty);
			}
		}

		private void menuItem33_Click(object sender, EventArgs e)
		{
			DoAction();
		}

		private void DoAction()
		{
			currentState.DoDefaultAction();
		}

		private void menuItem34_Click(object sender, EventArgs e)
		{
			DoAction();
		}

		private void menuItemAssignPictureAsIs_Click(object sender, EventArgs e)
		{
			AssignPuctureAsIsToSelectedItem();
		}

		/// <summary>
		/// The chosen file is registered as the selected item's image key, and the finally block
		/// disposes the dialog and clears the flag even if something fails.
		/// </summary>
		private void AssignPuctureAsIsToSelectedItem()
		{
			IsOpenedChildDialog = true;
			AbstractTreeItem abstractTreeItem = SelectedAbstractTreeItem;

			SelectPictureDialog openFileDialog = new SelectPictureDialog();
			openFileDialog.Filter = "Images files (*.*)";

			try
			{
				openFileDialog.InitialDirectory = SettingsProvider.IconsFolder;
				if (openFileDialog.ShowDialog() == DialogResult.OK)
				{
					abstractTreeItem.ImageKey = contactViewer.ReqisterAvatarAsIs(openFileDialog.FileName);
					contactViewer.Browser.UpdateAbstractTreeItem(SelectedAbstractTreeItem);
				}
			}
			finally
			{
				openFileDialog.Dispose();
				openFileDialog = null;

				IsOpenedChildDialog = false;
			}
		}

		/// <summary>
		/// Toggles by the check mark: a checked item hides the image always, and an unchecked one
		/// shows it.
		/// </summary>
		private void menuItemShowPicture_Click(object sender, EventArgs e)
		{
			MenuItem menuItem = sender as MenuItem;
			if (menuItem.Checked)
			{
				SelectedAppearance.ImageOption = ShowingImageOption.DontShowAlways;
				menuItem.Checked = false;
				UpdateAppearanceSelectedCellItem();
			}
			else
			{
				SelectedAppearance.ImageOption = ShowingImageOption.Show;
				menuItem.Checked = true;
				UpdateAppearanceSelectedCellItem();
			}
		}

		private void menuItem49_Click_1(object sender, EventArgs e)
		{
			DeletePuctureSelectedItem();
		}

		/// <summary>
		/// A null key makes a contact fall back to the abstract avatar the next time its cell is
		/// assigned.
		/// </summary>
		private void DeletePuctureSelectedItem()
		{
			AbstractTreeItem abstractTreeItem = SelectedAbstractTreeItem;
			abstractTreeItem.ImageKey = null;
			contactViewer.Browser.UpdateAbstractTreeItem(this.SelectedAbstractTreeItem);
		}

		private void menuItemTougeFullScreen_Click(object sender, EventArgs e)
		{
			ToggleScreenState();
		}

		private void menuItemAddWebUrl_Click(object sender, EventArgs e)
		{
			addNewUrl();
		}

		private void menuItem65_Click(object sender, EventArgs e)
		{
			RefreshSelectedContact();
		}

		/// <summary>
		/// On OK the chosen counts go into SubMaxX and SubMaxY of the item's planar info and the
		/// appearance is copied in; the finally block disposes the form and clears the dialog flag.
		/// </summary>
		private void EditAppearance(AbstractTreeItem treeItem)
		{
			IsOpenedChildDialog = true;
			AppearanceAbstractTreeItem defaultAppearance = treeItem.AppearanceAbstractTreeItem;
			CallTreeItemAppearanceForm appearanceForm = null;
			try
			{
				appearanceForm = new CallTreeItemAppearanceForm(defaultAppearance);
				// A level without its own size (-1) shows the grid of the settings, as ShowCurrentPage does.
				appearanceForm.SelectedGridColumCount = treeItem.MaxPlanarX == -1 ? SettingsProvider.ColumThumbCount : treeItem.MaxPlanarX;
				appearanceForm.SelectedGridRowCount = treeItem.MaxPlanarY == -1 ? SettingsProvider.RowThumbCount : treeItem.MaxPlanarY;
				if (appearanceForm.ShowDialog() == DialogResult.OK)
				{
					treeItem.PlanarInfo.SubMaxX = appearanceForm.SelectedGridColumCount;
					treeItem.PlanarInfo.SubMaxY = appearanceForm.SelectedGridRowCount;
					treeItem.AppearanceAbstractTreeItem.AssignTo(appearanceForm.GenAppearanceAbstractTreeItem());
					contactViewer.Browser.UpdateAbstractTreeItem(treeItem);
				}
			}
			finally
			{
				if (appearanceForm != null)
				{
					appearanceForm.Dispose();
				}
				IsOpenedChildDialog = false;
			}
		}

		private void menuItem67_Click_1(object sender, EventArgs e)
		{
			AddIndicator();
		}

		private void menuItem72_Click(object sender, EventArgs e)
		{
			doDefaultActionOnSelected();
		}

		/// <summary>
		/// Cell resources are released together with the window handle rather than in Dispose.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			ClearAndDisposeCells();
			
			base.OnHandleDestroyed(e);
		}

		private void menuItem75_Click(object sender, EventArgs e)
		{
			EditParentAppearance();
		}

		private void EditParentAppearance()
		{
			AbstractTreeItem abstractTreeItem = contactViewer.Browser.CurrentLevelItem;
			EditAppearance(abstractTreeItem);
		}

		private void menuItemEditSelectedAppearance(object sender, EventArgs e)
		{
			AbstractTreeItem abstractTreeItem = SelectedAbstractTreeItem;
			EditAppearance(abstractTreeItem);
		}

		private void menuItem100_Click(object sender, EventArgs e)
		{
			EditContact();
		}

		private void menuItem51_Click(object sender, EventArgs e)
		{
			ToMovingItemState();
		}

		private void menuItem6_Click_1(object sender, EventArgs e)
		{
			EditIndicator();
		}

		private void smartListView_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Exactly one of DoubleClick and CellClick runs the action, chosen by the
		/// ActionByDoubleClick setting.
		/// </summary>
		private void smartListView_DoubleClick(object sender, EventArgs e)
		{
			if (SettingsProvider.GridActions.ActionByDoubleClick)
				ClickOnSmartGrid();
		}

		private void smartListView_CellClick(object sender, CellClickEventArgs e)
		{
			if (!SettingsProvider.GridActions.ActionByDoubleClick)
				ClickOnSmartGrid();
		}

		private void ContactViewForm_GotFocus(object sender, EventArgs e)
		{
		}

		private void ContactViewForm_MouseDown(object sender, MouseEventArgs e)
		{
		}

		private void ContactViewForm_MouseMove(object sender, MouseEventArgs e)
		{
		}

		private void ContactViewForm_MouseUp(object sender, MouseEventArgs e)
		{

		}

		private void smartListView_MouseMove(object sender, MouseEventArgs e)
		{
		}

		private void smartListView_MouseUp(object sender, MouseEventArgs e)
		{
		}

		/// <summary>
		/// The main menu also counts as a pending menu, so the tap that closes it is not taken as a
		/// grid click.
		/// </summary>
		private void menuItemMainMenu_Popup(object sender, EventArgs e)
		{
			IsWaitCloseContextMenu = true;
		}
		#endregion

		internal enum ViewStatesEnum
		{
			MovingItem,
			Browse
		}

		/// <summary>
		/// The states decide what a grid click does. ToState asks the current state to switch,
		/// Activate makes the target current after deactivating the old state, and each state
		/// accepts a switch only to the other kind.
		/// </summary>
		internal interface IViewState
		{
			void ToState(IViewState state);
			void DoDefaultAction();
			void Activate();
			void Deactivate();
		}

		/// <summary>
		/// The normal state: clicks run the selected cell, and only a move request leaves it.
		/// </summary>
		internal class BrowseViewState : GridViewForm.IViewState
		{
			private GridViewForm contactViewFrom;

			public BrowseViewState(GridViewForm contactViewFrom)
			{
				this.contactViewFrom = contactViewFrom;
			}

			public void ToState(GridViewForm.IViewState state)
			{
				if (state is GridViewForm.MovingViewState)
				{
					state.Activate();
				}
			}

			public void Activate()
			{
				contactViewFrom.currentState.Deactivate();
				contactViewFrom.currentState = this;
			}

			public void Deactivate()
			{
			}

			public void DoDefaultAction()
			{
				contactViewFrom.doDefaultActionOnSelected();
			}
		}

		/// <summary>
		/// Holds the item being moved from activation until a drop. A click on the up cell opens
		/// the parent level and keeps moving, while a click on an empty slot or on another item
		/// places the item and returns to browsing.
		/// </summary>
		internal class MovingViewState : GridViewForm.IViewState
		{
			protected GridViewForm contactViewFrom;
			protected AbstractTreeItem movingItem;

			public MovingViewState(GridViewForm contactViewFrom)
			{
				this.contactViewFrom = contactViewFrom;
			}

			public void ToState(IViewState state)
			{
				if (state is GridViewForm.BrowseViewState)
				{
					state.Activate();
				}
			}

			public void DoDefaultAction()
			{
				// Requires a selected cell, which is dereferenced.
				CellItem targetCellItem = contactViewFrom.smartListView.SelectedCellItem;
				// The up cell holds the command itself as its value, which matches neither check
				// below, so the move carries on in the level just opened.
				if (targetCellItem.Value == contactViewFrom.contactViewer.OpenLevelUpCommand)
				{
					contactViewFrom.contactViewer.OpenLevelUpCommand.Exec();
				}
				// Dropping on an empty slot: the item moves into the shown level's children when
				// it lived elsewhere, takes the selected column and row, and is saved through the
				// browser.
				if (targetCellItem.Value == contactViewFrom.addNewCellItem.Value)
				{
					AbstractTreeItem movingItemParent = movingItem.ParentItem;
					AbstractTreeItem browserCurrentLevelItem = this.contactViewFrom.contactViewer.Browser.CurrentLevelItem;
					if (movingItemParent != browserCurrentLevelItem)
					{
						if (movingItemParent != null)
							movingItemParent.Childs.Remove(movingItem);
						if (browserCurrentLevelItem != null)
							browserCurrentLevelItem.Childs.Add(movingItem);
						movingItem.ParentItem = browserCurrentLevelItem;
					}

					movingItem.PlanarInfo.X = this.contactViewFrom.smartListView.SelectedColIndx;
					movingItem.PlanarInfo.Y = this.contactViewFrom.smartListView.SelectedRowIndx;
					contactViewFrom.contactViewer.Browser.UpdateAbstractTreeItem(movingItem);

					StopMoving();
					return;
				}
				else if (targetCellItem.Value is AbstractTreeItem)
				{
					// Dropping on another item swaps the two positions and, across levels, the
					// parents too. For example, a moving item at (0,0) in folder A dropped on one
					// at (2,1) in folder B ends up in B at (2,1), and the other item ends up in A
					// at (0,0).
					AbstractTreeItem exchangingItem = targetCellItem.Value as AbstractTreeItem;
					// Dropping the item on itself ends the move with nothing changed.
					if (exchangingItem == movingItem)
					{
						StopMoving();
						return;
					}

					// The target's position is saved before the moving item's position overwrites
					// it.
					int oldIndxCol = exchangingItem.PlanarInfo.X;
					int oldIndxRow = exchangingItem.PlanarInfo.Y;

					AbstractTreeItem movingItemParent = movingItem.ParentItem;
					AbstractTreeItem exchangingItemParent = exchangingItem.ParentItem;
					if (movingItemParent != exchangingItemParent)
					{
						exchangingItem.ParentItem = movingItemParent;
						movingItem.ParentItem = exchangingItemParent;
						if (movingItemParent != null)
						{
							movingItemParent.Childs.Add(exchangingItem);
							movingItemParent.Childs.Remove(movingItem);
						}
						if (exchangingItemParent != null)
						{
							exchangingItemParent.Childs.Add(movingItem);
							exchangingItemParent.Childs.Remove(exchangingItem);
						}
					}

					exchangingItem.PlanarInfo.X = movingItem.PlanarInfo.X;
					exchangingItem.PlanarInfo.Y = movingItem.PlanarInfo.Y;

					movingItem.PlanarInfo.X = oldIndxCol;
					movingItem.PlanarInfo.Y = oldIndxRow;

					contactViewFrom.contactViewer.Browser.UpdateAbstractTreeItem(movingItem);
					contactViewFrom.contactViewer.Browser.UpdateAbstractTreeItem(exchangingItem);

					StopMoving();
				}
			}

			/// <summary>
			/// Switches through ToState, so browseState.Activate runs this state's Deactivate,
			/// which drops movingItem.
			/// </summary>
			private void StopMoving()
			{
				ToState(contactViewFrom.browseState);
			}

			public void Activate()
			{
				this.contactViewFrom.currentState.Deactivate();
				contactViewFrom.currentState = this;
				// movingItem is whatever was selected when the move was requested.
				movingItem = this.contactViewFrom.SelectedAbstractTreeItem;
			}

			public void Deactivate()
			{
				movingItem = null;
			}
		}

		/// <summary>
		/// A one-shot timer gate: while enabled with a positive delay, OnTimer runs once, Delay
		/// milliseconds after the last enable or reset, on a thread-pool thread. Disabling disposes
		/// the timer, and ResetTimer restarts the countdown only while the waiter is enabled.
		/// </summary>
		protected class Waiter
		{
			protected bool _Enable;
			protected long _Delay;
			protected System.Threading.Timer timer;
			protected SimpleDelegate onTimer;

			public Waiter(bool enable, long delay, SimpleDelegate onTimer)
			{
				// Delay is set before Enable, so a waiter created enabled starts with its real
				// delay.
				Delay = delay;
				Enable = enable;
				this.onTimer = onTimer;
			}

			protected virtual void OnTimer(object state)
			{
				if (onTimer != null)
					onTimer();
			}

			/// <summary>
			/// Change with a period of 0 restarts a single countdown of Delay ms; when Enable is
			/// false the call is skipped, so a disabled waiter stays silent.
			/// </summary>
			public void ResetTimer()
			{
				if (Enable)
					timer.Change(Delay, 0);
			}

			/// <summary>
			/// Changing the delay of an enabled waiter restarts its countdown with the new value.
			/// </summary>
			public long Delay
			{
				get { return _Delay; }
				set
				{
					_Delay = value;
					if (Enable)
						ResetTimer();
				}
			}

			/// <summary>
			/// Enabling with a delay of 0 or less leaves the waiter disabled. Enabling otherwise
			/// always replaces the timer with a fresh countdown, even when the waiter was already
			/// enabled.
			/// </summary>
			public bool Enable
			{
				get { return _Enable; }
				set
				{
					this._Enable = value;
					if (_Enable)
					{
						if (Delay <= 0)
							_Enable = false;
						else
							ReCreateTimer();
					}
					else
						ClearTimer();
				}
			}

			protected void ClearTimer()
			{
				if (timer != null)
				{
					timer.Dispose();
					timer = null;
				}
			}

			protected void ReCreateTimer()
			{
				if (timer != null)
					ClearTimer();
				// A period of 0 makes the timer fire once, after Delay ms.
				timer = new System.Threading.Timer(new TimerCallback(OnTimer), null, Delay, 0);
			}

			/// <summary>
			/// Disposing means disabling: it drops the timer, and the waiter can be enabled again
			/// afterward.
			/// </summary>
			public virtual void Dispose()
			{
				Enable = false;
			}
		}

		/// <summary>
		/// Ends the context-menu wait after its delay. It gives the base no callback, so only the
		/// StopWaiting step runs.
		/// </summary>
		protected class ClosingContextMenuWaiter : GridViewForm.Waiter
		{
			protected GridViewForm form;

			public ClosingContextMenuWaiter(GridViewForm form, bool enable, long delay)
				: base(enable, delay, null)
			{
				this.form = form;
			}

			/// <summary>
			/// IsWaitCloseContextMenu is set on the UI thread through StopWaiting. Its setter disposes
			/// this waiter's own timer while the callback is running.
			/// </summary>
			protected override void OnTimer(object state)
			{
				StopWaiting();
				base.OnTimer(state);
			}

			/// <summary>
			/// Called from the timer thread, it re-enters itself on the UI thread through a
			/// blocking Invoke, so the flag and its events change only on the UI thread.
			/// </summary>
			public void StopWaiting()
			{
				if (form.InvokeRequired)
				{
					form.Invoke(new SimpleDelegate(StopWaiting));
					return;
				}
				form.IsWaitCloseContextMenu = false;
			}
		}

		/// <summary>
		/// Minimizes the form after Delay ms without activity. It switches on with activation, the
		/// closing of a child dialog or the end of a menu wait, and off with deactivation, the
		/// opening of a dialog or the start of a wait; each press on the grid restarts the
		/// countdown.
		/// </summary>
		protected class AutoHideWaiter : GridViewForm.Waiter
		{
			protected GridViewForm form;

			public AutoHideWaiter(GridViewForm form, bool enable, long delay)
				: base(enable, delay, null)
			{
				this.form = form;
				
				this.form.Activated += new EventHandler(OnTurnOn);
				this.form.Deactivate += new EventHandler(OnTurnOff);
				this.form.smartListView.MouseDown += new MouseEventHandler(ResetTimer);
				
				this.form.OpenedChildDilaog += new EventHandler(OnTurnOff);
				this.form.ClosedChildDilaog += new EventHandler(OnTurnOn);

				this.form.StartWatingCloseContextMenu += new EventHandler(OnTurnOff);
				this.form.EndWatingCloseContextMenu += new EventHandler(OnTurnOn);
			}

			protected void OnTurnOn(object sender, EventArgs e)
			{
				Enable = true;
			}

			protected void OnTurnOff(object sender, EventArgs e)
			{
				Enable = false;
			}

			/// <summary>
			/// Runs on the timer thread, so the form is minimized through ThreadSafeMinimaze.
			/// </summary>
			protected override void OnTimer(object state)
			{
				form.ThreadSafeMinimaze();
				base.OnTimer(state);
			}

			protected void ResetTimer(object sender, EventArgs e)
			{
				ResetTimer();
			}

			public override void Dispose()
			{
				// Unsubscribing with new delegate instances works because delegates compare equal
				// by target and method; without these lines the form would go on calling a
				// disposed waiter.
				form.Activated -= new EventHandler(OnTurnOn);
				form.Deactivate -= new EventHandler(OnTurnOff);
				form.smartListView.MouseDown -= new MouseEventHandler(ResetTimer);
				
				form.OpenedChildDilaog -= new EventHandler(OnTurnOff);
				form.ClosedChildDilaog -= new EventHandler(OnTurnOn);

				form.StartWatingCloseContextMenu -= new EventHandler(OnTurnOff);
				form.EndWatingCloseContextMenu -= new EventHandler(OnTurnOn);
				
				base.Dispose();
			}
		}
	}
}
