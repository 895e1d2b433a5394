namespace FieldLinkMobile.Models
{
    /// <summary>
    /// One placement of a book in a store, with the book's cover and title.
    /// </summary>
    public class BookSetting
    {
        public bool WasBookFound { get; set; }

        public string CoverImageUri { get; set; }

        public string Title { get; set; }

        public string FixtureName { get; set; }

        public string SectionName { get; set; }

        public string SubSectionName { get; set; }

        public string ShelfNumber { get; set; }

        public string Position { get; set; }

        public string ChainCode { get; set; }

        public string StoreNumber { get; set; }
    }
}
