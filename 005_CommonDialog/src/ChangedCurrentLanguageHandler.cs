namespace CommonDialog
{
    /// <summary>
    /// Raised when the user chooses another suite language; lang is the language's name.
    /// </summary>
    public delegate void ChangedCurrentLanguageHandler(string lang);
}
