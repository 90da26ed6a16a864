/*
 * Wraps an Executor row, which links an owner (a person or a company) to an estate, with a tenancy
 * period and a principal flag. Owner and Estate store only the related entity's DataSetID. Their
 * getters find the matching typed parent row and build a new wrapper on each read. Null dates mean
 * open-ended: MinValue for the start and MaxValue for the end.
 */
using System;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DomainModel;
using Garrirel.Integration.Common.Xps.DomainModel.Contacts;
using Garrirel.Integration.Common.Xps.DomainModel.Activity;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DomainModel.People;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Estate
{
    /// <summary>
    /// Summary description for Executor.
    /// </summary>
    public class Executor : EntityBase, IExecutor
    {
        /// <summary>
        /// Constructs a child instance
        /// </summary>
        /// <param name="practiceDomain">the domain to create the executor in</param>
        public Executor(PracticeDomain practiceDomain) 
            : this(practiceDomain.DomainDataSet.Executor.NewExecutorRow())
        {
        }
        /// <summary>
        /// Creates a instance for an existing entity.
        /// </summary>
        /// <param name="executorRow">The Parent row holding the persistent values</param>
        public Executor(PracticeDataSet.ExecutorRow executorRow) : base(executorRow) {}

        /// <summary>
        /// Typed view of the row held by EntityBase. Both constructors pass an ExecutorRow.
        /// </summary>
        internal PracticeDataSet.ExecutorRow EntityRow
        {
            get
            {
                return (PracticeDataSet.ExecutorRow) base.EntityRow;
            }
            set
            {
                base.EntityRow = value;
            }
        }

        #region IExecutorActivityOwnership implementation

        /// <summary>
        /// End date of Activity Owner tenancy
        /// </summary>
        public System.DateTime EndDate
        {
            // A null end date reads as DateTime.MaxValue, meaning the executor is still acting.
            get { return EntityRow.IsEndDateNull() ? System.DateTime.MaxValue : EntityRow.EndDate; }
            set { EntityRow.EndDate = value; }
        }

        /// <summary>
        /// Start date of Activity Owner tenancy
        /// </summary>
        public System.DateTime StartDate
        {
            get { return EntityRow.IsStartDateNull() ? DateTime.MinValue : EntityRow.StartDate; }
            set { EntityRow.StartDate = value; }
        }

        #endregion

        #region IExecutor Members

        public IOwner Owner
        {
            get 
            {
                // A null Owner column gives null. Otherwise the person row is tried first, then
                // the company row. An id that matches neither throws ArgumentException, and the
                // message carries the id.
                if (EntityRow.IsOwnerNull())
                    return null;
                if (EntityRow.PersonRow != null)
                    return new Person(EntityRow.PersonRow);
                if (EntityRow.CompanyRow != null)
                    return new BodyCorporate.Company.Company(EntityRow.CompanyRow);
                
                throw new ArgumentException("Unknown Executor Owner type, DataSetID: " + EntityRow.Owner);
                
            }
            set 
            {
                // Only the owner's id is stored.
                if (value == null)
                    EntityRow.SetOwnerNull();
                else
                    EntityRow.Owner = value.DataSetID;
            }
        }

        public IEstate Estate
        {
            get 
            {
                // Only estates can be this row's activity. If the id is set but no Estate row
                // matches it, ArgumentException is thrown.
                if (EntityRow.IsActivityNull())
                    return null;
                if (EntityRow.EstateRow != null)
                    return new Estate(EntityRow.EstateRow);
                
                throw new ArgumentException("Unknown Activity type, DataSetID: " + EntityRow.Activity);
                
            }
            set 
            {
                if (value == null)
                    EntityRow.SetActivityNull();
                else
                    EntityRow.Activity = value.DataSetID;
            }
        }

        public bool IsPrincipal
        {
            // A null column reads as false, so an executor is not principal unless it is set
            // explicitly.
            get { return !EntityRow.IsIsPrincipalNull() && EntityRow.IsPrincipal; }
            set { EntityRow.IsPrincipal = value; }
        }

        #endregion
    }
}
