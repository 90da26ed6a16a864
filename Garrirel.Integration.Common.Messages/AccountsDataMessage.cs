using System;
using System.Xml.Serialization;
using Garrirel.Integration.Common.AccountingData;
using Garrirel.Integration.Common.AccountingData.Interfaces;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base.Messages;


namespace Garrirel.Integration.Common.Messages
{
	/// <summary>
	/// Common Message class containing AccountsData
	/// </summary>
	[Serializable]
	[XmlRoot(Namespace="http://www.garrirel.com/Integration/")]
	public class AccountsDataMessage : AccountsDataMessageBase
	{
		/// <summary>
		/// EntityID of the entity associated with this AccountsData
		/// </summary>
		[XmlIgnore]
		public override string EntityId
		{
			// Unlike the defaulting getters below, EntityId has no default and returns null when
			// it is unset or not a string.
			get
			{
				return Get("EntityId") as string;
			}
			set
			{
				Set("EntityId", value);
			}
		}

		/// <summary>
		/// EntityType or the entity associated with this AccountsData
		/// </summary>
		[XmlIgnore]
		public override EntityType   EntityType
		{
			get
			{
				// A missing EntityType is stored as EntityType.Null on first read, so even a get
				// writes to the property store.
				object v = Get("EntityType");
				if (v == null)
				{
					v = EntityType.Null;
					Set("EntityType", v);
				}
				return (EntityType) v;
			}
			set
			{
				Set("EntityType", value);
			}
		}

		/// <summary>
		/// Period of the AccountsData
		/// </summary>
		[XmlIgnore]
		public override IAccountsDataPeriod Period
		{
			get
			{
				// A missing Period is created and stored on first read, so changes made to the
				// returned object stay in the message.
				object v =   Get("Period");
				if (v == null)
				{
					v = new AccountsDataPeriod();
					Set("Period", v);
				}
				return v as IAccountsDataPeriod;
			}
			set
			{
				Set("Period", value);
			}
		}

		/// <summary>
		/// IAccountsData Held in this Message
		/// </summary>
		[XmlIgnore]
		public override IAccountsData AccountsData
		{
			// AccountsData has no default and returns null when it is unset or the stored value is
			// not an IAccountsData.
			get{ return Get("AccountsData") as IAccountsData; }
			set{ Set("AccountsData", value); }
		}	

		/// <summary>
		/// Group Roundings
		/// </summary>
		[XmlIgnore]
		public override GroupRounding[] GroupRoundings
		{
			// GroupRoundings returns null when unset, never an empty array.
			get
			{ return Get("GroupRoundings") as GroupRounding[]; }
			set
			{ Set("GroupRoundings", value); }
		}
		
		/// <summary>
		/// Number of prior periods
		/// </summary>
		[XmlIgnore]
		public override int PriorPeriods
		{
			get
			{
				// An unset PriorPeriods reads as 0, and that 0 is then stored.
				object v = Get("PriorPeriods");
				if (v == null)
				{
					v = 0;
					Set("PriorPeriods", v);
				}
				return (int) v;
			}
			set
			{
				Set("PriorPeriods", value);
			}
		}

		/// <summary>
		/// Start Range of period
		/// </summary>
		[XmlIgnore]
		public override IAccountsDataPeriod StartRange
		{
			get
			{
				// StartRange and EndRange default the same way as Period, each to its own new
				// AccountsDataPeriod.
				object v = Get("StartRange");
				if (v == null)
				{
					v = new AccountsDataPeriod();
					Set("StartRange", v);
				}
				return v as IAccountsDataPeriod;
			}
			set
			{
				Set("StartRange", value);
			}
		}

		/// <summary>
		/// End Range of period
		/// </summary>
		[XmlIgnore]
		public override IAccountsDataPeriod EndRange
		{
			get
			{
				object v = Get("EndRange");
				if (v == null)
				{
					v = new AccountsDataPeriod();
					Set("EndRange", v);
				}
				return v as IAccountsDataPeriod;
			}
			set
			{
				Set("EndRange", value);
			}
		}
	}
}
