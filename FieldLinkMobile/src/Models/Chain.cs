namespace FieldLinkMobile.Models
{
    /// <summary>
    /// A retail chain the clerk can pick.
    /// </summary>
    public class Chain
    {
        public string Code { get; set; }

        public string Name { get; set; }
    }
}
