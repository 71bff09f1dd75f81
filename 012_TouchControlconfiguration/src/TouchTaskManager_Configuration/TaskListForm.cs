/*
 * Fills a list box with the running processes, sorted by name, and skips its own process. A
 * parallel list keeps one ExcludedApplication per row. OK copies the entry at the selected index
 * into Result, and Cancel clears it. Either menu item closes the form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace TouchTaskManager_Configuration
{
  /// <summary>
  /// Lists the running programs, each by its window title or else its process name. OK sets Result
  /// to the one chosen; Cancel, or OK with nothing chosen, leaves Result null.
  /// </summary>
  public class TaskListForm : System.Windows.Forms.Form
  {
    private System.Windows.Forms.ListBox taskListBox;
    private System.Windows.Forms.MainMenu mainMenu;
    private System.Windows.Forms.MenuItem cancelMenuItem;
    private System.Windows.Forms.MenuItem okMenuItem;

    /// <summary>
    /// This list stays index-aligned with taskListBox.Items because both are filled in the same
    /// loop. okMenuItem_Click relies on that alignment.
    /// </summary>
    private List<TouchControl_configuration.ExcludedApplication> _tasks = new List<TouchControl_configuration.ExcludedApplication>();
    private TouchControl_configuration.ExcludedApplication _result;

    public TouchControl_configuration.ExcludedApplication Result
    {
      get { return _result; }
    }

    public TaskListForm()
    {
      InitializeComponent();

      // The form's own process is left out of the list.
      int self = Process.GetCurrentProcess().Id;
      Process[] processes = Process.GetProcesses();
      // The sort is by process name, ignoring case. Rows that show a window title therefore still
      // appear in process-name order.
      Array.Sort( processes, delegate( Process a, Process b ) { return string.Compare( a.ProcessName, b.ProcessName, StringComparison.OrdinalIgnoreCase ); } );
      foreach( Process p in processes )
      {
        if( p.Id == self )
          continue;
        // Only a program with a main window has a title.
        string title = p.MainWindowHandle != IntPtr.Zero ? p.MainWindowTitle : "";
        // The path is the program's name, which the caller reduces to the name without extension.
        _tasks.Add( new TouchControl_configuration.ExcludedApplication( p.ProcessName, title ) );
        // An empty title falls back to the process name.
        taskListBox.Items.Add( title != "" ? title : p.ProcessName );
      }
    }

    private void okMenuItem_Click( object sender, System.EventArgs e )
    {
      // SelectedIndex is -1 when nothing is chosen, so Result keeps its earlier value, which is
      // null.
      if( taskListBox.SelectedIndex != -1 )
        _result = _tasks[taskListBox.SelectedIndex];
      Close();
    }

    private void cancelMenuItem_Click( object sender, System.EventArgs e )
    {
      _result = null;
      Close();
    }

    private void InitializeComponent()
    {
      this.taskListBox = new System.Windows.Forms.ListBox();
      this.mainMenu = new System.Windows.Forms.MainMenu();
      this.cancelMenuItem = new System.Windows.Forms.MenuItem();
      this.okMenuItem = new System.Windows.Forms.MenuItem();
      this.SuspendLayout();
      //
      // taskListBox
      //
      this.taskListBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.taskListBox.Location = new System.Drawing.Point( 0, 0 );
      this.taskListBox.Name = "taskListBox";
      this.taskListBox.Size = new System.Drawing.Size( 240, 268 );
      this.taskListBox.TabIndex = 0;
      //
      // mainMenu
      //
      this.mainMenu.MenuItems.Add( this.cancelMenuItem );
      this.mainMenu.MenuItems.Add( this.okMenuItem );
      //
      // cancelMenuItem
      //
      this.cancelMenuItem.Text = "Cancel";
      this.cancelMenuItem.Click += new System.EventHandler( this.cancelMenuItem_Click );
      //
      // okMenuItem
      //
      this.okMenuItem.Text = "OK";
      this.okMenuItem.Click += new System.EventHandler( this.okMenuItem_Click );
      //
      // TaskListForm
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size( 240, 268 );
      this.Controls.Add( this.taskListBox );
      this.Menu = this.mainMenu;
      this.MinimizeBox = false;
      this.Name = "TaskListForm";
      this.Text = "Running programs";
      this.ResumeLayout( false );
    }
  }
}
