/*
 * Plain data holder that pairs a tag name with a description and a display name.
 */
namespace Expect.VisualStudio.Extensions {

    public class AppItem {

        public string TagName { get; set; }

        public string Description { get; set; }

        public string DisplayName { get; set; }

    }
}
