namespace PWBaseAddin.BaseClasses
{
    /// <summary>
    /// The values are spaced by five. The three finished states all lie at 10 or above.
    /// </summary>
    public enum enumActionState
    {
        /// <summary>
        /// Aktion ist initialisiert
        /// </summary>
        INITIALIZED = 0,
        /// <summary>
        /// Aktion is aktiv
        /// </summary>
        ACTIVE = 5,
        /// <summary>
        /// Aktion ist duech zurückgegeben
        /// </summary>
        DONESUCCESS = 10,
        /// <summary>
        /// Aktion wurde abgebrochen
        /// </summary>
        DONECANCEL = 15,
        /// <summary>
        /// Aktion wurde mit Fehler beendet
        /// </summary>
        DONEERROR = 20
    }
}
