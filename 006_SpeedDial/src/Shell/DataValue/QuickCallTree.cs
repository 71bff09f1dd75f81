/*
 * Root folder of the tree: it gives itself a new PlanarInfo on construction and registers extra
 * item types for XML serialization.
 */
using System;
using System.Xml.Serialization;
using SpeedDial.DataValue;

namespace SpeedDial.Shell.DataValue {
    [XmlInclude(typeof(ContactInf))]
    [XmlInclude(typeof(ShellItemInf))]
    [XmlInclude(typeof(ContactTreeItem))]
    [XmlInclude(typeof(ShellCallTreeNode))] 
    public class QuickCallTree : QuickCallTreeFolder,ICloneable {
        public QuickCallTree(string name, string imageKey) : base(name, imageKey) { PlanarInfo = new PlanarInfo(); }
        public QuickCallTree(string name) : this(name, string.Empty) { }
        public QuickCallTree() : this(string.Empty) { }

        /// <summary>
        /// Shallow copy: unlike the folder's Clone, the child list, appearances and planar info are
        /// shared with the original.
        /// </summary>
        public override object Clone() {
            return MemberwiseClone();
        }
    }
}
