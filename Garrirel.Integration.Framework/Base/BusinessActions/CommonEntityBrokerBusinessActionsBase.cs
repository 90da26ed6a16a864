/*
 * Abstract entity-broker service that answers entity requests through a facade supplied to the
 * constructor. Single-entity reads, creates, edits and updates go straight to the facade.
 * GetEntityList builds one combined DataSet from the facade's per-type data, and GetEntities fans
 * a synchronization request out into GetEntity calls and folds their results into one. Because
 * GetEntities calls GetEntity through this, overriding GetEntity also changes how GetEntities
 * fetches.
 */
using System;
using System.Data;
using System.Collections;
using System.Linq;
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Interfaces.Facades;
using Garrirel.Integration.Framework.Interfaces.Services;
using Garrirel.Integration.Framework.Base.BusinessActions;
using Garrirel.Integration.Framework.Base.Messages;

namespace Garrirel.Integration.Framework.Base.BusinessActions
{
    public abstract class CommonEntityBrokerBusinessActionsBase : ICommonEntityBrokerService
    {
        protected ICommonEntityBrokerFacade _commonEntityBrokerFacade;

        protected CommonEntityBrokerBusinessActionsBase(ICommonEntityBrokerFacade facade)
        {
            _commonEntityBrokerFacade = facade;
        }

        public virtual CommonEntityBrokerMessageBase GetEntity(CommonEntityBrokerMessageBase message)
        {
            return _commonEntityBrokerFacade.GetEntity(message);
        }

        /// <summary>
        /// Only the ten types checked below can contribute, always in this fixed order. A requested
        /// type with no branch here, such as Client or Settlor, adds nothing, and a duplicate in
        /// EntityTypes still merges once. EntityTypes must not be null.
        /// </summary>
        public virtual CommonEntityBrokerMessageBase GetEntityList(CommonEntityBrokerMessageBase message)
        {
            DataSet entities = new DataSet("EntityListDataSet");
            if (message.EntityTypes.Contains(EntityType.Address))
            {
                // MissingSchemaAction.Add lets each merge bring in tables and columns the set
                // lacks. With preserveChanges true, rows already merged keep their current values
                // where keys clash.
                entities.Merge(_commonEntityBrokerFacade.Address, true, MissingSchemaAction.Add);
            }
            if (message.EntityTypes.Contains(EntityType.LimitedCompany))
            {
                entities.Merge(_commonEntityBrokerFacade.LimitedCompany, true, MissingSchemaAction.Add);
            }
            if (message.EntityTypes.Contains(EntityType.Person))
            {
                entities.Merge(_commonEntityBrokerFacade.Person, true, MissingSchemaAction.Add);
            }
            if (message.EntityTypes.Contains(EntityType.SoleTrade))
            {
                entities.Merge(_commonEntityBrokerFacade.SoleTrade, true, MissingSchemaAction.Add);
            }
            if (message.EntityTypes.Contains(EntityType.UnincorporatedPartnership))
            {
                entities.Merge(_commonEntityBrokerFacade.UnincorporatedPartnership, true, MissingSchemaAction.Add);
            }
            if (message.EntityTypes.Contains(EntityType.Trust))
            {
                entities.Merge(_commonEntityBrokerFacade.Trust, true, MissingSchemaAction.Add);
            }
            if (message.EntityTypes.Contains(EntityType.UnincorporatedCharity))
            {
                entities.Merge(_commonEntityBrokerFacade.UnincorporatedCharity, true, MissingSchemaAction.Add);
            }
            if (message.EntityTypes.Contains(EntityType.IncorporatedCharity))
            {
                entities.Merge(_commonEntityBrokerFacade.IncorporatedCharity, true, MissingSchemaAction.Add);
            }
            if (message.EntityTypes.Contains(EntityType.Estate))
            {
                entities.Merge(_commonEntityBrokerFacade.Estate, true, MissingSchemaAction.Add);
            }
            if (message.EntityTypes.Contains(EntityType.Practice))
            {
                entities.Merge(_commonEntityBrokerFacade.Practice, true, MissingSchemaAction.Add);
            }
            message.EntityList = entities;
            // Set without condition, so an empty EntityTypes still returns an empty set named
            // EntityListDataSet and Success; facade exceptions are not caught here.
            message.Result = MessageResult.Success;
            return message;
        }

        /// <summary>
        /// Gets an entity and its related entities.
        /// </summary>
        /// <param name="message">An instance of the EntitySynchronizationMessage containing request parameters.</param>
        /// <returns>Operation result</returns>
        public virtual EntitySynchronizationMessageBase GetEntities(EntitySynchronizationMessageBase message)
        {
            ArrayList entities = new ArrayList();
            // AdditionalEntities must not be null; an empty array comes back empty and leaves the
            // outcome to the subject entity.
            foreach (CommonEntityBrokerMessageBase entityMessage in message.AdditionalEntities)
            {
                // Each sub-request takes the outer provider id before it is fetched, overwriting
                // any id it carried.
                entityMessage.ServiceProviderId = message.ServiceProviderId;
                entities.Add(GetEntity(entityMessage));
            }
            // Rebuilt from GetEntity's return values, so the responses replace the requests in the
            // same order; SubjectEntity below is replaced the same way and must not be null.
            message.AdditionalEntities = (CommonEntityBrokerMessageBase[])entities.ToArray(typeof(CommonEntityBrokerMessageBase));

            message.SubjectEntity.ServiceProviderId = message.ServiceProviderId;
            message.SubjectEntity = this.GetEntity(message.SubjectEntity);

            // Only the first additional entity whose result is not Success is copied up. For
            // example, results Success, TryAgain, Failure leave the outer message reporting
            // TryAgain with that entity's data and details.
            foreach (CommonEntityBrokerMessageBase emessage in message.AdditionalEntities)
            {
                if (emessage.Result != MessageResult.Success)
                {
                    message.Result = emessage.Result;
                    message.ResultData = emessage.ResultData;
                    message.ResultDetails = emessage.ResultDetails;
                    break;
                }
            }

            // Checked last, so a subject failure overwrites anything an additional entity copied
            // up.
            if (message.SubjectEntity.Result != MessageResult.Success)
            {
                message.Result = message.SubjectEntity.Result;
                message.ResultData = message.SubjectEntity.ResultData;
                message.ResultDetails = message.SubjectEntity.ResultDetails;
            }

            // MessageBase reports Pending when no result is stored, so a request nothing marked
            // ends as Success; a result the caller set beforehand, with no failure replacing it,
            // is returned unchanged.
            if (message.Result == MessageResult.Pending) { message.Result = MessageResult.Success; }

            return message;
        }

        public virtual CommonEntityBrokerMessageBase Create(CommonEntityBrokerMessageBase message)
        {
            return _commonEntityBrokerFacade.Create(message);
        }

        public virtual CommonEntityBrokerMessageBase Edit(CommonEntityBrokerMessageBase message)
        {
            return _commonEntityBrokerFacade.Edit(message);
        }

        public virtual EntityUpdateMessageBase Update(EntityUpdateMessageBase message)
        {
            return _commonEntityBrokerFacade.Update(message);
        }
    }
}
