/*
 * Abstract document-data service that passes a plain MessageBase request to the facade given to
 * the constructor and returns the facade's reply. The method is virtual for subclasses to extend.
 */
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Interfaces.Facades;
using Garrirel.Integration.Framework.Interfaces.Services;
using Garrirel.Integration.Framework.Base.BusinessActions;
using Garrirel.Integration.Framework.Base.Messages;

namespace Garrirel.Integration.Framework.Base.BusinessActions
{
    public abstract class DocumentDataBusinessActionsBase : IDocumentDataService
    {
        protected IDocumentDataFacade _documentDataFacade;

        protected DocumentDataBusinessActionsBase(IDocumentDataFacade facade)
        {
            _documentDataFacade = facade;
        }

        public virtual MessageBase GetDocumentData(MessageBase message)
        {
            return _documentDataFacade.GetDocumentData(message);
        }
    }
}
