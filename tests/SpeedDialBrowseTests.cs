/*
 * Drives the grid window the way the device's window system would. Each test's constructor resets
 * the stores, loads a QuickCallerShell through a GridStarter and takes the form's first control as
 * the grid. Pen turns a column and row into the pixel centre of that cell and calls the grid's
 * protected mouse handlers by reflection, so Tap, Hold and Swipe differ only in button and drag.
 * Page turns and swipes start an effect that hides the grid, so those helpers block in
 * WaitForEffect until the grid is visible again. Saved state is checked by loading a second shell,
 * while the field shell tracks the level being browsed.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SmartControls;
using SpeedDial;
using SpeedDial.DataValue;
using SpeedDial.Model.Setting;
using SpeedDial.Shell;
using Xunit;

namespace Tests
{
    /// <summary>
    /// SpeedDial's grid window: browsing the pages and folders, moving and removing tiles. The
    /// window is made by the program's own ReflectorCreator over the shipped defaults: Page 1 holds
    /// the folder Tools at (0,0), Calculator at (1,0) and Web at (2,0); Page 2 two programs.
    /// </summary>
    public class SpeedDialBrowseTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test gets its own
        /// shell, form and grid.
        /// </summary>
        private readonly QuickCallerShell shell = new QuickCallerShell();
        private GridViewForm form;
        private SmartListView grid;

        public SpeedDialBrowseTests()
        {
            // Runs before Load so that the shell reads the shipped defaults and not what an
            // earlier test saved.
            SpeedDialTesting.ResetStores();
            GridStarter creator = new GridStarter();
            // Load must succeed, and creator.Form is read only after it.
            Assert.True(shell.Load(creator));
            // Loading without a settings file leaves the taps as other tests set them in memory.
            SettingsProvider.GridActions = GridActions.CreateEmpty();
            form = creator.Form;
            // The grid is taken as the form's first control, so a change in the form's control
            // order would make this cast fail.
            grid = (SmartListView)form.Controls[0];
        }

        public void Dispose()
        {
            // Runs after every test, including AWindowNeverShownIsDisposed, which has already
            // disposed the form once.
            form.Dispose();
        }

        /// <summary>
        /// Index 0 is Page 1 and 1 is Page 2; these are the shell's live tree objects, which the
        /// tests compare with Assert.Same.
        /// </summary>
        private AbstractTreeItem Page(int index)
        {
            return shell.RootItem.Childs[index];
        }

        private void Show()
        {
            // DoEvents lets the show and first paint messages run before any cell is read.
            form.Show();
            Application.DoEvents();
        }

        /// <summary>Presses and releases the pen, as the window system calls the grid.</summary>
        private void Pen(MouseButtons button, int col, int row, int dx, int dy)
        {
            // The cell's centre: for col 1, row 2 and cells 80 by 60, x = 80 + 40 = 120 and y =
            // 120 + 30 = 150.
            int x = col * grid.CellWidth + grid.CellWidth / 2, y = row * grid.CellHeight + grid.CellHeight / 2;
            // The protected handlers are invoked directly, so the press runs synchronously with no
            // real input or focus involved.
            Call(grid, "OnMouseDown", new MouseEventArgs(button, 1, x, y, 0));
            // The release is offset by dx, dy: zero gives a tap or hold, while Swipe(-100, 0) lets
            // go 100 pixels to the left of the press.
            Call(grid, "OnMouseUp", new MouseEventArgs(button, 1, x + dx, y + dy, 0));
        }

        private void Tap(int col, int row)
        {
            Pen(MouseButtons.Left, col, row, 0, 0);
        }

        private void Hold(int col, int row)
        {
            // The right button stands for a press and hold; the tests then read the menu it set in
            // grid.ContextMenu.
            Pen(MouseButtons.Right, col, row, 0, 0);
        }

        /// <summary>A swipe from the middle cell; then waits until its effect has played.</summary>
        private void Swipe(int dx, int dy)
        {
            // Every swipe starts from the middle cell (1,1).
            Pen(MouseButtons.Left, 1, 1, dx, dy);
            WaitForEffect();
        }

        private void Key(Keys key)
        {
            // Key presses bypass focus in the same way as the mouse calls.
            Call(grid, "OnKeyDown", new KeyEventArgs(key));
        }

        private void TurnPage(Keys key)
        {
            Key(key);
            WaitForEffect();
        }

        /// <summary>The grid is hidden while an effect plays.</summary>
        private void WaitForEffect()
        {
            // Checks first that the grid is hidden, so a key or swipe that started no effect fails
            // here instead of passing on a grid that never hid.
            Assert.False(grid.Visible, "an effect plays");
            // The ten second bound keeps a stuck effect from hanging the run; the assertion after
            // the loop then reports it.
            DateTime giveUp = DateTime.Now.AddSeconds(10);
            while (!grid.Visible && DateTime.Now < giveUp)
            {
                // The test thread is the UI thread, so messages are pumped here or nothing would
                // process them while it waits.
                Application.DoEvents();
            }
            Assert.True(grid.Visible, "the effect ends");
        }

        private static void Call(object target, string method, EventArgs args)
        {
            // Protected methods of base classes are found as well, such as Control.OnMouseDown for
            // the grid.
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { args });
        }

        private static MenuItem Item(Menu menu, string text)
        {
            // Matches text exactly and returns the first match when two items share a text.
            foreach (MenuItem item in menu.MenuItems)
            {
                if (item.Text == text)
                    return item;
            }
            // Throwing makes a renamed item fail the test with the missing text.
            throw new ArgumentException("no menu item " + text);
        }

        private void MainMenu(string text)
        {
            // The second top-level item; its sub-items include Show pages and Toggle full screen,
            // while MenuItems[0] is Up.
            Item(form.Menu.MenuItems[1], text).PerformClick();
        }

        /// <summary>The tree as the next start loads it.</summary>
        private static AbstractTreeItem SavedTree()
        {
            // A fresh shell loaded with a PlainCreator sees only what was saved, so checks on it
            // prove that Move and Remove were stored and not just changed in memory.
            QuickCallerShell next = new QuickCallerShell();
            Assert.True(next.Load(new PlainCreator()));
            return next.RootItem;
        }

        private string Title(int col, int row)
        {
            // An empty cell gives null instead of throwing.
            return grid[col, row] == null ? null : grid[col, row].Title;
        }

        [Fact]
        public void TapOnAFolderOpensItAndTheUpCellOrUpGoBack()
        {
            Show();
            AbstractTreeItem tools = Page(0).Childs[0];

            // Opening Tools puts the Up cell at (0,0) of the folder's level.
            Tap(0, 0);
            Assert.Same(tools, shell.CurrentLevelItem);
            Assert.Equal("Up", Title(0, 0));
            Assert.Equal("Calculator", Title(1, 0));

            // A tap on the Up cell returns to Page 1 with Tools back at (0,0).
            Tap(0, 0);
            Assert.Same(Page(0), shell.CurrentLevelItem);
            Assert.Equal("Tools", Title(0, 0));

            // Reopens the folder so the menu's first top item can take it back up, as the Up cell
            // did.
            Tap(0, 0);
            form.Menu.MenuItems[0].PerformClick();   // "Up"
            Assert.Same(Page(0), shell.CurrentLevelItem);
        }

        [Fact]
        public void RightAndLeftTurnThePageWithTheSlideEffect()
        {
            Show();
            Assert.Same(Page(0), shell.CurrentLevelItem);

            // With only two pages, a second Right wraps from Page 2 back to Page 1.
            TurnPage(Keys.Right);
            Assert.Same(Page(1), shell.CurrentLevelItem);
            TurnPage(Keys.Right);
            Assert.Same(Page(0), shell.CurrentLevelItem);

            // A leftward drag of 100 pixels goes to the next page, and a rightward one goes back.
            Swipe(-100, 0);
            Assert.Same(Page(1), shell.CurrentLevelItem);
            Swipe(100, 0);
            Assert.Same(Page(0), shell.CurrentLevelItem);
        }

        [Fact]
        public void ShowPagesListsThePagesAndTheNextPageFollowsTheOneTapped()
        {
            Show();
            // Show pages makes the root the current level, with one tile per page in order.
            MainMenu("Show pages");
            Assert.Same(shell.RootItem, shell.CurrentLevelItem);
            Assert.Equal("Page 1", Title(0, 0));
            Assert.Equal("Page 2", Title(1, 0));

            // After Page 2 is tapped, the next page wraps to Page 1, so paging continues from the
            // tapped page.
            Tap(1, 0);
            Assert.Same(Page(1), shell.CurrentLevelItem);
            TurnPage(Keys.Right);
            Assert.Same(Page(0), shell.CurrentLevelItem);
        }

        [Fact]
        public void SwipeUpMinimizes()
        {
            Show();
            // An upward drag of 100 pixels from the middle cell.
            Swipe(0, -100);
            // Without a window manager X keeps the window up: the form's own record tells.
            Assert.True((bool)typeof(GridViewForm).GetProperty("IsMinized", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form, null));
        }

        [Fact]
        public void ToggleFullScreenTakesTheScreenWithoutMenuAndBack()
        {
            Show();
            // After activation the menu is gone and the form covers the whole primary screen.
            Call(form, "OnActivated", EventArgs.Empty);   // as the device does when the window comes up
            Assert.Null(form.Menu);
            Assert.Equal(Screen.PrimaryScreen.Bounds.Size, form.Size);

            // The Up key brings back the menu and a smaller window; the menu item then takes the
            // screen again.
            Key(Keys.Up);
            Assert.NotNull(form.Menu);
            Assert.NotEqual(Screen.PrimaryScreen.Bounds.Size, form.Size);
            MainMenu("Toggle full screen");
            Assert.Null(form.Menu);
        }

        [Fact]
        public void MoveThenTapPlacesOnAnEmptyCellSwapsWithATileOrCancelsOnItself()
        {
            Show();
            AbstractTreeItem calculator = Page(0).Childs[1], web = Page(0).Childs[2];

            // Hold selects Calculator and Move starts moving it; the next tap on the empty (1,2)
            // places it there.
            Hold(1, 0);
            Item(grid.ContextMenu, "Move").PerformClick();
            Tap(1, 2);
            Assert.Equal("Calculator", Title(1, 2));
            Assert.True(calculator.PlanarInfo.EqualPositon(new PlanarInfo(1, 2)));

            // Moving Web onto Calculator's cell swaps them, so Calculator takes Web's old (2,0).
            Hold(2, 0);
            Item(grid.ContextMenu, "Move").PerformClick();
            Tap(1, 2);
            Assert.Equal("Web", Title(1, 2));
            Assert.Equal("Calculator", Title(2, 0));
            Assert.True(web.PlanarInfo.EqualPositon(new PlanarInfo(1, 2)));

            // A tile moved onto its own cell stays where it is, and the tap that follows shows
            // browsing has resumed.
            Hold(1, 2);
            Item(grid.ContextMenu, "Move").PerformClick();
            Tap(1, 2);
            Assert.True(web.PlanarInfo.EqualPositon(new PlanarInfo(1, 2)));
            Tap(0, 0);   // browsing again: the folder opens
            Assert.Same(Page(0).Childs[0], shell.CurrentLevelItem);

            // In the saved tree, the third child of Page 1 is Web, now at (1,2).
            Assert.True(SavedTree().Childs[0].Childs[2].PlanarInfo.EqualPositon(new PlanarInfo(1, 2)));
        }

        [Fact]
        public void RemoveTakesTheTileOffThePageAndTheSavedTree()
        {
            Show();
            // Holds Calculator at (1,0).
            Hold(1, 0);
            Item(grid.ContextMenu, "Remove").PerformClick();

            Assert.Equal(2, Page(0).Childs.Count);
            // The cell remains, but its Value no longer holds a tree item.
            Assert.Null(grid[1, 0].Value as AbstractTreeItem);
            Assert.Equal(2, SavedTree().Childs[0].Childs.Count);
        }

        [Fact]
        public void TheUpCellHasTheAddMenuAndNotTheMenuOfTheCellBefore()
        {
            Show();
            // (1,2) is empty, so holding it sets the add menu.
            Hold(1, 2);
            Menu addMenu = grid.ContextMenu;
            Hold(0, 0);
            // Holding the folder sets a different menu.
            Assert.NotSame(addMenu, grid.ContextMenu);   // the folder's menu

            // Inside the folder, holding the Up cell must give back the add menu rather than the
            // folder menu set last.
            Tap(0, 0);
            Hold(0, 0);
            Assert.Equal("Up", Title(0, 0));
            Assert.Same(addMenu, grid.ContextMenu);
        }

        [Fact]
        public void LeavingAPageKeepsTheSharedAddCellForTheEmptyCellsOfTheNext()
        {
            Show();
            // (1,2) is empty on Page 1, so its cell is the shared add cell, and a dummy handler
            // marks it.
            SmartCellItem add = (SmartCellItem)grid[1, 2];
            add.Changed += delegate { };

            TurnPage(Keys.Right);

            // After the turn the same object fills (1,2); a non-null Changed backing field shows
            // its subscriber was kept.
            Assert.Same(add, grid[1, 2]);
            Assert.NotNull(typeof(SmartCellItem).GetField("Changed", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(add));
        }

        [Fact]
        public void AWindowNeverShownIsDisposed()
        {
            // Disposes a form that was never shown; the class's Dispose then disposes it again.
            form.Dispose();
        }

        [Fact]
        public void TurningTheScreenKeepsThePageAndItsHandlers()
        {
            Show();
            // Moves to Page 2 first, so the check can tell that the page was kept rather than
            // reset to the first.
            TurnPage(Keys.Right);
            // The screen shot was taken on a screen of another size, as before a turn.
            Action<string, object> set = (name, value) => typeof(GridViewForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, value);
            // Frees the current shot before putting a 10 by 20 bitmap in its place, so OnResize
            // finds a shot whose size differs from the screen.
            typeof(GridViewForm).GetMethod("DisposeDesctopScreenShot", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
            Bitmap shot = new Bitmap(10, 20);
            Graphics shotGraphics = Graphics.FromImage(shot);
            set("winDesctopScreenShotBuffer", shot);
            set("winDesctopScreenShotGraphics", shotGraphics);
            set("winDesctopScreenShotGraphicsHDC", shotGraphics.GetHdc());

            // A resize followed by activation, as a turn of the screen brings.
            Call(form, "OnResize", EventArgs.Empty);
            Call(form, "OnActivated", EventArgs.Empty);

            Assert.Same(Page(1), shell.CurrentLevelItem);
            // Exactly one CallItemsUpdated subscriber shows that handling the turn did not add the
            // form's handler a second time.
            Assert.Single(((EventHandler)typeof(QuickCallerShell).GetField("CallItemsUpdated", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(shell)).GetInvocationList());
        }

        [Fact]
        public void LeavingAPageDisposesEveryCellOfAWideGrid()
        {
            // Widens Page 1 to 4 by 3 and moves Web to column 3, a column beyond the default
            // three.
            Page(0).PlanarInfo.SubMaxX = 4;
            Page(0).PlanarInfo.SubMaxY = 3;
            Page(0).Childs[2].PlanarInfo.X = 3;
            Show();
            SmartCellItem web = (SmartCellItem)grid[3, 0];
            Assert.Equal("Web", web.Title);
            web.Changed += delegate { };

            TurnPage(Keys.Right);

            // A null Changed field shows that Web's cell in the fourth column was let go along
            // with its handlers.
            Assert.Null(typeof(SmartCellItem).GetField("Changed", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(web));
        }
    }
}
