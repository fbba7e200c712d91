/*
 * Lists external media options, with zero as none and separate save variants.
 */
namespace MILEDEX.UserGUI
{
    public enum ExternalMedia
    {
        externalMediaNone = 0,
        externalMediaSDCard = 1,
        externalMediaUSBMemory = 2,
        externalMediaSDCardSave = 3,
        externalMediaUSBMemorySave = 4
    }
}
