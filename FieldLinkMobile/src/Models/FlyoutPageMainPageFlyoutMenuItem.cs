using System;

namespace FieldLinkMobile.Models
{
    /// <summary>
    /// An entry of the flyout menu: the page type it opens.
    /// </summary>
    public class FlyoutPageMainPageFlyoutMenuItem
    {
        public int Id { get; set; }

        public string Title { get; set; }

        public Type TargetType { get; set; }
    }
}
