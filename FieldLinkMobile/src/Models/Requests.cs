namespace FieldLinkMobile.Models
{
    /// <summary>
    /// Asks for the placements of one item in one store of a chain.
    /// </summary>
    public class StoreFixtureTitleRequest
    {
        public string RetailerID { get; set; }

        public string ItemNumber { get; set; }

        public string LocationID { get; set; }
    }

    /// <summary>
    /// Asks whether a chain has a store with this number.
    /// </summary>
    public class ChainStoreValidateRequest
    {
        public string ChainCode { get; set; }

        public int StoreNumber { get; set; }
    }
}
