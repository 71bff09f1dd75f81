using System;

namespace l10n
{
    /// <summary>
    /// Marks a string field whose text is translated under the field's name: an instance field by
    /// Localization.TranslateAllControls, a static one by Localization.TryTranslate(Type).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TranslatableItemAttribute : Attribute
    {
    }
}
