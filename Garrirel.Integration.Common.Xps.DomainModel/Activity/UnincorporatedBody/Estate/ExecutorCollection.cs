using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Garrirel.Integration.Common.Xps.DomainModel;
using Garrirel.Integration.Common.Xps.DomainModel.Activity;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.SoleTrade;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DataSets;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Estate
{
    /// <summary>
    /// The executors of one estate, taken from the Executor table of the estate's own dataset
    /// through the named relation.
    /// </summary>
    public class ExecutorCollection : EntityChildCollectionBase, IExecutorCollection
    {
        /// <summary>
        /// Collection constructor.
        /// </summary>
        /// <param name="parentEstate">Parent estate reference</param>
        /// <param name="childEntityTableRelationName">Related entities</param>
        public ExecutorCollection(IEstate parentEstate, string childEntityTableRelationName)
            : this(parentEstate, childEntityTableRelationName, ((PracticeDataSet)((EntityBase)parentEstate).EntityRow.Table.DataSet).Executor)
        {
        }
        /// <summary>
        /// Constructs a new collection dynamically filtering on the given parent specified
        /// by the constraintRelationName
        /// </summary>
        /// <param name="parentEstate">the parent entity for the relationship</param>
        /// <param name="executorDataTable">the data table holding the collection</param>
        /// <param name="childEntityTableRelationName">the name of the relation as specified by the dataset</param>
        public ExecutorCollection(IEstate parentEstate, string childEntityTableRelationName, 
            PracticeDataSet.ExecutorDataTable executorDataTable)
            : base((EntityBase)parentEstate, executorDataTable, childEntityTableRelationName) 
        {
        }

        /// <summary>
        /// Define the collections entity Type
        /// </summary>
        protected override Type EntityType
        {
            get { return typeof(Executor); }
        }
        #region IExecutorCollection Members

        /// <summary>
        /// Creates a new executor already linked to this estate, then sets its owner. A null owner
        /// leaves the Owner column null.
        /// </summary>
        public IExecutor Add(IOwner owner)
        {
            IExecutor executor = this.CreateNewExecutor();
            executor.Owner = owner;
            return executor;
        }

        /// <summary>
        /// Creates no row. It only points the given executor's Activity at this estate, which moves
        /// the executor here from any previous estate.
        /// </summary>
        public void Add(IExecutor executor)
        {
            executor.Estate = (IEstate)this.ParentEntity;
        }
        #region Private methods
        private IExecutor CreateNewExecutor()
        {
            // Wrapping the parent's dataset puts the new row in the same dataset as the estate, so
            // the relation can link them.
            PracticeDomain domain =
                new PracticeDomain((PracticeDataSet)this.EntityCollectionTable.DataSet);
            IExecutor executor = domain.CreateExecutor();
            // The estate is set before the caller assigns the owner.
            executor.Estate = (IEstate)this.ParentEntity;
            return executor;
        }
        #endregion

        #endregion
        #region IEnumerable Members

        public new Executor[] ToArray()
        {
            return (Executor[])base.ToArray();
        }
        #region IPeriodCollection Methods
        public IExecutor[] GetIntersection(DateTime date)
        {
            // Executors cannot be filtered by date through this collection; this always throws.
            throw new NotSupportedException();
        }
        #endregion
        #endregion
    }
}
