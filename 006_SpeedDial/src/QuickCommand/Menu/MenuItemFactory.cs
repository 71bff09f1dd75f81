/*
 * Builds Windows Forms MenuItem trees from MenuInfo descriptions, calling itself on child entries
 * so the resulting menu nesting mirrors the MenuInfo nesting. Each item's text and click action
 * come from UICommandService, looked up by the entry's CommandKey.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SpeedDial.QuickCommand.Menu.DataValue;

namespace SpeedDial.QuickCommand.Menu
{
    // メニュー生成ファクトリ
    public class MenuItemFactory
    {
        public MenuItemFactory()
        {
        }


        public MenuItem CreateMenuItem(MenuInfo menuInfo,UICommandService cmdService)
        {
            // メニューのTextを取得する優先順位
            // 1、menuInfo.Title 
            // 2、menuInfo.CommandKey に一致するUICommandのText

            MenuItem menuItem = new MenuItem();


            // If Title is empty and no command matches the key, Text keeps the MenuItem default.
            if (String.IsNullOrEmpty(menuInfo.Title))
            {
                IUICommand UICommand = cmdService.GetCommand(menuInfo.CommandKey);
                if (UICommand != null)
                {
                    menuItem.Text = UICommand.Text;
                }
            }
            else
            {
                menuItem.Text = menuInfo.Title;
            }


            // メニュークリックで実行するメソッド
            EventHandler eventHandler = delegate(Object sender, EventArgs evntArgs)
                {
                    // The command is looked up when the item is clicked, not when it is built. An
                    // empty or null key makes the click do nothing.
                    if (!String.IsNullOrEmpty(menuInfo.CommandKey))
                    {
                        // A key with no registered command does nothing when clicked.
                        IUICommand command = cmdService.GetCommand(menuInfo.CommandKey);
                        if (command != null)
                        {
                            command.Exec();
                        }
                    }
                };
            


            menuItem.Click += eventHandler;

            // Every child is built with the same command service. Depth follows the MenuInfo
            // nesting.
            if (menuInfo.HasChilds())
            {
               
                foreach (MenuInfo menuInfoChild in menuInfo.Childs)
                {
                    MenuItem childMenuItem = CreateMenuItem(menuInfoChild, cmdService);
                    menuItem.MenuItems.Add(childMenuItem);
                }
            }

            return menuItem;
        }

        /// <summary>
        /// The output keeps the order of menuInfoList, and an empty input list gives an empty
        /// result.
        /// </summary>
        public List<MenuItem> CreateMenuItemList(List<MenuInfo> menuInfoList, UICommandService cmdService)
        {
            List<MenuItem> menuItemList = new List<MenuItem>();

            foreach (MenuInfo menuInfo in menuInfoList)
            {
                MenuItem menuItem = CreateMenuItem(menuInfo, cmdService);
                menuItemList.Add(menuItem);
            }

            return menuItemList;
        }
    }
}
