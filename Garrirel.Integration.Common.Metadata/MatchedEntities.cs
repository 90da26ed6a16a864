/*
 * Carries the result of an entity match: a practice domain plus an array of importing entities,
 * serialized to and from XML through the framework's Serialization helper. The PracticeDomain
 * property is ignored for XML, so the domain travels as its PracticeDataSet through XpsDataSet.
 */
using System.Collections;

using Garrirel.Integration.Common.Xps.DomainModel;
using Garrirel.Integration.Common.Xps.DataSets;

namespace Garrirel.Integration.Common.Metadata
{
	/// <summary>
	/// This is a transport class, not an xml schema class.
	/// </summary>
	public class MatchedEntities: IMatchedEntities
	{
		private IPracticeDomain _practiceDomain = new PracticeDomain();
		private IImportingEntity[] _importingEntities;

		public MatchedEntities()
		{
			_importingEntities = new ImportingEntity[] {};
		}
		[ System.Xml.Serialization.XmlIgnore ]
		public PracticeDomain PracticeDomain
		{
			get {return (PracticeDomain)_practiceDomain;}
			set {_practiceDomain = value;}
		}

		IPracticeDomain IMatchedEntities.PracticeDomain 
		{ 
			get {return _practiceDomain;} 
			set {_practiceDomain = value;} 
		} 

		public PracticeDataSet XpsDataSet
		{
			get {return(_practiceDomain.DomainDataSet);}
			// Setting the dataset replaces the whole domain with a new PracticeDomain built from
			// it.
			set {_practiceDomain = new PracticeDomain(value);}
		}

		public ImportingEntity[] ImportingEntities
		{
			get {return (ImportingEntity[])_importingEntities;}
			set {_importingEntities = value;}
		}

		[ System.Xml.Serialization.XmlIgnore ]
		IImportingEntity[] IMatchedEntities.ImportingEntities 
		{ 
			get {return _importingEntities;} 
			set {_importingEntities = value;} 
		}

		public bool FindImportingEntity(string entityId)
		{
			return false;
		}

		public void Add(ImportingEntity item)
		{	
			// Builds a new array one longer than before, so each Add copies every entity, and
			// earlier references to the old array do not see the new one.
			ArrayList arrayList = new ArrayList();
			foreach(ImportingEntity entity in this._importingEntities) 
			{
				arrayList.Add(entity);
			}
			arrayList.Add(item);
			_importingEntities = (ImportingEntity[])arrayList.ToArray(typeof(ImportingEntity));
		}

		public string Serialize() 
		{
			return Garrirel.Integration.Framework.Functions.Serialization.Serialize(this);
		}

		public static MatchedEntities Deserialize(string serializedXml) 
		{
			return (MatchedEntities)Garrirel.Integration.Framework.Functions.Serialization.Deserialize(typeof(MatchedEntities), serializedXml);
		}

	}
}
