/*
 * Stands in for a stylesheet named by a document reference and fetches it lazily. The first
 * GetRules call asks the retriever for the sheet at the reference's link, and later calls reuse
 * it.
 */
using System.Runtime.CompilerServices;

using Html.Engine.Domain.Meta;

namespace Html.Engine.Domain.Styling
{
    internal sealed class ReferenceStylesheet : Stylesheet
    {
        private IExternalStylesheetRetriever retriever;

        private Reference reference;

        private Stylesheet innerStylesheet;


        public ReferenceStylesheet(
            IExternalStylesheetRetriever retriever, Reference reference)
        {
            this.retriever = retriever;
            this.reference = reference;
        }

        public override Rule[] GetRules()
        {
            EnsureLoaded();

            // Until a sheet is retrieved it has no rules.
            return innerStylesheet == null ? new Rule[0] : innerStylesheet.GetRules();
        }

        /// <summary>
        /// Synchronized locks on the instance, so concurrent first calls make only one request. If
        /// the retriever returns null, the next call asks again.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void EnsureLoaded()
        {
            if (innerStylesheet != null) return;

            innerStylesheet = retriever.RequestExternalStylesheet(reference.Link);
        }    
    }
}
