/*
 * Base for stored entities: a Deleted flag plus creator and last-modifier audit fields. ToString
 * puts the type name directly before the audit values, with no separator, and leaves Deleted out.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts
{
    [Serializable]
    public class EntityBase
    {
        public override string ToString()
        {
            return base.ToString() +
            "CreatedBy: " + CreatedBy + ", " +
            "CreationTs: " + CreationTs.ToString() + ", " +
            "LastModifiedBy: " + LastModifiedBy + ", " +
            "LastModificationTs: " + LastModificationTs.ToString();
        }

        public bool Deleted { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreationTs { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModificationTs { get; set; }
    }
}
