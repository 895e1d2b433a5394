namespace FieldLinkMobile.Models
{
    /// <summary>
    /// An error the app reports to the backend.
    /// </summary>
    public class ErrorLog
    {
        public string Exception { get; set; }

        public string InnerException { get; set; }

        public string StackTrace { get; set; }

        public string Method { get; set; }
    }
}
