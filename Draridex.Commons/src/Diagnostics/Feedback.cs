using System;

namespace Draridex.Commons.Diagnostics
{
    /// <summary>
    /// Represents the bug report of specific thrown exception.
    /// </summary>
    public sealed class Feedback
    {
        /// <summary>
        /// The category of feedback.
        /// </summary>
        private FeedbackCategory category;

        /// <summary>
        /// The text of content.
        /// </summary>
        private String content;

        /// <summary>
        /// Initialize a Feedback instance by specfic feedback category.
        /// </summary>
        /// <param name="category">The category of bug report.</param>
        public Feedback(FeedbackCategory category)
        {
            this.category = category;
            // Content is never null, so reporters can use it directly.
            this.content = String.Empty;
        }

        public FeedbackCategory Category
        {
            get
            {
                return this.category;
            }
        }

        public String Content
        {
            get
            {
                return this.content;
            }

            set
            {
                // Assigning null stores an empty string.
                this.content = value ?? String.Empty;
            }
        }
    }
}
