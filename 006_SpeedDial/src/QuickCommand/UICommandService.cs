/*
 * Keeps an ordered list of UI commands under string keys, finds them by key ignoring letter case,
 * and lists the image keys they use. Lookup is a linear scan. AddCommand does not check for an
 * existing key, so the first command added under a key is the one returned.
 */
using System;
using System.Windows.Forms;
using System.Collections;
namespace SpeedDial.QuickCommand{
    public class UICommandService
    {
        protected ArrayList container;

        public UICommandService()
        {
            container = new ArrayList();
        }

        public void AddCommand(string commandKey, IUICommand command)
        {
            CommandServiceItem item = new CommandServiceItem(commandKey, command);
            container.Add(item);
        }

        public IUICommand GetCommand(string commandKey)
        {
            CommandServiceItem item = GetItem(commandKey);
            if (item == null) return null;
            return item.Command;
        }

        /// <summary>
        /// Both keys are lowered for each comparison, so neither may be null; for example, "Up"
        /// matches "UP".
        /// </summary>
        private CommandServiceItem GetItem(string commndKey)
        {
            CommandServiceItem resultItem = null;
            for (int ind = 0; ind < container.Count; ind++)
            {
                resultItem = container[ind] as CommandServiceItem;
                if (resultItem.CommandKey.ToLower() == commndKey.ToLower())
                {
                    return resultItem;
                }
            }
            return null;
        }

        /// <summary>
        /// The array is sized for two keys per command. A command whose active and inactive keys
        /// are equal adds only one, leaving null slots at the end. With three commands, one with
        /// distinct keys, four slots are filled and two stay null.
        /// </summary>
        public string[] GenUsingImageKeys()
        {
            string[] result = new string[container.Count*2];
            int resultInd = 0;
            for (int ind = 0; ind < container.Count; ind++)
            {
                CommandServiceItem item = container[ind] as CommandServiceItem;
                result[resultInd++] = item.Command.ImageKeyActiveState;
                if (item.Command.ImageKeyActiveState != item.Command.ImageKeyDeativeState) {
                    result[resultInd++] = item.Command.ImageKeyDeativeState;
                }
            }
            return result;
        }

    }

    /// <summary>
    /// Pairs a key with its command as stored in the list.
    /// </summary>
    class CommandServiceItem
    {
        public  string CommandKey;
        public  IUICommand Command;
        public CommandServiceItem(string CommandKey, IUICommand Command)
        {
            this.CommandKey = CommandKey;
            this.Command = Command;
        }
    }
}
