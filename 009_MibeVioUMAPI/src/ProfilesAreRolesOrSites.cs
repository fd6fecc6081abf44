/*
 * Action conditions on a profile collection: one passes role collections, the other site
 * collections, by ProfilesKind. Items that are not BLEItemUMAPIProfiles throw
 * InvalidCastException.
 */
using MibeVio.Types;
using UMAPILib;

namespace MibeVio.UMAPI
{
    public class ProfilesAreRoles : IBLEActionCondition
    {
        public bool Check(IBLEItem item)
        {
            BLEItemUMAPIProfiles bleProfiles = (BLEItemUMAPIProfiles)item;

            return bleProfiles.ProfilesKind == UmapiEnums.UmapiProfileKindEnum.upkRole;
        }
    }

    public class ProfilesAreSites : IBLEActionCondition
    {
        public bool Check(IBLEItem item)
        {
            BLEItemUMAPIProfiles bleProfiles = (BLEItemUMAPIProfiles)item;

            return UmapiEnums.UmapiProfileKindEnum.upkSite == bleProfiles.ProfilesKind;
        }
    }
}
