using System;

namespace SpeedDial.DataValue
{
    /// <summary>
    /// The look of a tree item: text and image dock, whether text and image show, inner spaces and
    /// font. The Target* members hold the item's own values, where ByParent and Parent mean
    /// "as AppereanceParent"; TextDock, ImageDock, TextOption and ImageOption give the values in
    /// effect. Setting one of those four makes it the item's own.
    /// </summary>
    public class AppearanceAbstractTreeItem : ICloneable
    {
        public Dock TargetTextDock = new Dock();
        public Dock TargetImageDock = new Dock();

        protected ShowingTextOption _targetTextOption = ShowingTextOption.Parent;
        protected ShowingImageOption _targetImageOption = ShowingImageOption.Parent;
        protected FontInfo _fontInfo = FontInfo.Empty.Clone() as FontInfo;
        protected AppearanceAbstractTreeItem _appereanceParent;

        public int TextInnerSpace;
        public int ImageInnerSpace;

        public AppearanceAbstractTreeItem()
        {
        }

        public AppearanceAbstractTreeItem AppereanceParent
        {
            get { return _appereanceParent; }
            set { _appereanceParent = value; }
        }

        /// <summary>
        /// An inherited dock is read into the item's own Dock with ByParent kept, so a change made
        /// through the returned object lands on this item and never on the parent.
        /// </summary>
        public Dock TextDock
        {
            get
            {
                return Effective(TargetTextDock, _appereanceParent != null
                    ? _appereanceParent.TextDock : new Dock(DockVertical.Bottom, DockHorizontal.Center));
            }
            set { TargetTextDock.AssignTo(value); }
        }

        public Dock ImageDock
        {
            get
            {
                return Effective(TargetImageDock, _appereanceParent != null
                    ? _appereanceParent.ImageDock : new Dock(DockVertical.Center, DockHorizontal.Center));
            }
            set { TargetImageDock.AssignTo(value); }
        }

        protected static Dock Effective(Dock own, Dock inherited)
        {
            if (own.ByParent)
            {
                own.Inherit(inherited);
            }
            return own;
        }

        public ShowingTextOption TargetTextOption
        {
            get { return _targetTextOption; }
            set { _targetTextOption = value; }
        }

        public ShowingImageOption TargetImageOption
        {
            get { return _targetImageOption; }
            set { _targetImageOption = value; }
        }

        public ShowingTextOption TextOption
        {
            get
            {
                if (_targetTextOption != ShowingTextOption.Parent)
                {
                    return _targetTextOption;
                }
                return _appereanceParent != null ? _appereanceParent.TextOption : ShowingTextOption.ImageDisableText;
            }
            set { _targetTextOption = value; }
        }

        public ShowingImageOption ImageOption
        {
            get
            {
                if (_targetImageOption != ShowingImageOption.Parent)
                {
                    return _targetImageOption;
                }
                return _appereanceParent != null ? _appereanceParent.ImageOption : ShowingImageOption.Show;
            }
            set { _targetImageOption = value; }
        }

        /// <summary>
        /// The older single inner space: sets both.
        /// </summary>
        public int InnerSpace
        {
            set
            {
                TextInnerSpace = value;
                ImageInnerSpace = value;
            }
        }

        public FontInfo FontInfo
        {
            get { return _fontInfo; }
        }

        /// <summary>
        /// The older whole-number font size, kept in FontInfo.Size; -1 when not set.
        /// </summary>
        public int FontSize
        {
            get { return (int)_fontInfo.Size; }
            set { _fontInfo.Size = value; }
        }

        public void ClearInnerSpace()
        {
            TextInnerSpace = 0;
            ImageInnerSpace = 0;
        }

        /// <summary>
        /// Copies the own values of appearance into this item; the parent link stays.
        /// </summary>
        public void AssignTo(AppearanceAbstractTreeItem appearance)
        {
            TargetTextDock.AssignTo(appearance.TargetTextDock);
            TargetImageDock.AssignTo(appearance.TargetImageDock);
            _targetTextOption = appearance.TargetTextOption;
            _targetImageOption = appearance.TargetImageOption;
            TextInnerSpace = appearance.TextInnerSpace;
            ImageInnerSpace = appearance.ImageInnerSpace;
            _fontInfo.AssignTo(appearance.FontInfo);
        }

        public object Clone()
        {
            AppearanceAbstractTreeItem appearance = (AppearanceAbstractTreeItem)MemberwiseClone();
            appearance.TargetTextDock = (Dock)TargetTextDock.Clone();
            appearance.TargetImageDock = (Dock)TargetImageDock.Clone();
            appearance._fontInfo = (FontInfo)_fontInfo.Clone();
            return appearance;
        }
    }
}
