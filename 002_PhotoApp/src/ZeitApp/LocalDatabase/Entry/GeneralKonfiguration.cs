namespace ZeitApp.LocalDatabase.Entry
{
    /// <summary>
    /// Ein Eintrag in der Generelleninstellungen Datenbanktabelle
    /// Es wird als Key-Value Paar Pro Eintrerag verwendet
    /// </summary>
    class GeneralKonfiguration
    {

        /// <summary>
        /// Eine eindeutige Id die ein Eintrag identifiziert
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Ein eindeutiger Schlüssel für eine Einstellung
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Der vom Key referenzierte Wert in der Einstellung
        /// </summary>
        public string Value { get; set; }
    }
}
