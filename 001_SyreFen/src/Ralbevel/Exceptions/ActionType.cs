/*
 * Lists actions available after an exception, numbered zero to four.
 */
namespace Ralbevel.Exceptions
{
    public enum ActionType
    {
        Nothing = 0,
        InstantRepair = 1,
        OfferRepair = 2,
        OfferRepairAndOrUpdateFromBugreport = 3,
        SOFTWARE_MODULE_MISSING = 4
    }
}
