namespace TorvaTra.RALTALIX.GPO
{
    /// <summary>
    /// A group policy report direct xml class.
    /// </summary>
    public class GPOReportDirectXml : DirectXmlBase
    {
        #region "Properties"

        /// <summary>
        /// Element name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Element class.
        /// </summary>
        public string Class { get; set; }

        /// <summary>
        /// Element id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Element style.
        /// </summary>
        public string Style { get; set; }

        #endregion

        #region "New function"

        /// <summary>
        /// Initializes a new instance of the <see cref="GPOReportDirectXml"/> class.
        /// </summary>
        /// <param name="element">The each informations in the element for initialize.</param>
        public GPOReportDirectXml(HtmlElement element)
        {
            // A null element leaves Name, Class, Id and Style null. Derived constructors still run
            // their own bodies after this one returns, so they check for null again.
            if (element == null)
            {
                return;
            }

            Name = element.Name;
            Class = element.Class;
            Id = element.Id;
            Style = element.Style;
        }

        #endregion
    }
}
