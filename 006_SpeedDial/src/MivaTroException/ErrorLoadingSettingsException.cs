/*
 * Signals a settings-loading failure, keeping the causing exception as InnerException.
 */
using System;

namespace SpeedDial.MivaTroException
{
    /// <summary>
    /// Исключение генерируется когда нельзя загрузить настройки
    /// </summary>
    public class ErrorLoadingSettingsException : Exception
    {
        #region Statistic
        public static string Msg = "Error Loading Settings.";
        #endregion

        #region Contructors
        public  ErrorLoadingSettingsException(Exception e) : base(Msg, e)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns the shared static Msg, so reassigning it changes every instance's message, and
        /// the inner exception's text never appears here.
        /// </summary>
        public override string Message
        {
            get { return Msg; }
        }
        #endregion
    }
}
