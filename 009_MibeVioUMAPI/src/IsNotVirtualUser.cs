/*
 * Action condition that passes only for UMAPI user items not flagged as virtual.
 */
using System;
using MibeVio.Types;
namespace MibeVio.UMAPI
{
    public class IsNotVirtualUser : IBLEActionCondition
    {
        public IsNotVirtualUser() { }

        public Boolean Check(IBLEItem item)
        {
            return !((BLEItemUMAPIUser)item).Virtual;
        }

    }
}
