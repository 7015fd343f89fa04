namespace BusinessLogic.Shared.LoyaltyAppBusinessLogic.Models
{
    /// <summary>
    /// Represents a single introduction page
    /// </summary>
    public class IntroductionPageBusinessModel
    {
        /// <summary>
        /// Gets the Id of the introduction page
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// Display position of the page relative to the other pages. This type does not enforce
        /// that the values are unique or contiguous.
        /// </summary>
        public int DisplayIndex { get; }

        /// <summary>
        /// Gets the introduction page title
        /// </summary>
        public string Title { get; }

        /// <summary>
        /// Gets the introduction page text
        /// </summary>
        public string Text { get; }

        /// <summary>
        /// Gets the introduction page background image file path
        /// </summary>
        public string BackgroundImageFilePath { get; }

        /// <summary>
        /// Initialises a new instance of the introduction page model
        /// </summary>
        /// <param name="id">The Id of the introduction page</param>
        /// <param name="displayIndex">The display index of the introduction page</param>
        /// <param name="title">The introduction page title</param>
        /// <param name="text">The introduction page text</param>
        /// <param name="backgroundImageFilePath">The introduction page background image file path</param>
        public IntroductionPageBusinessModel(int id, int displayIndex, string title, string text, string backgroundImageFilePath)
        {
            this.Id = id;
            this.DisplayIndex = displayIndex;
            this.Title = title;
            this.Text = text;
            this.BackgroundImageFilePath = backgroundImageFilePath;
        }
    }
}
