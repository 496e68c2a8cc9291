/*
 * Holds an external stylesheet retriever, which is given through the constructor and kept in a
 * private field.
 */
using Draridex.Commons.Aspects.Core;

namespace Html.Engine.Domain.Styling
{
    public sealed class ExternalStylesheet
    {
        private IExternalStylesheetRetriever retriever;

        
        protected ExternalStylesheet(IExternalStylesheetRetriever retriever)
        {
            this.retriever = retriever;
        }
    }
}
