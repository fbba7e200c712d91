using System;

namespace MILEDEX.Common.GUI.Enums
{
    /// <summary>
    /// Defines the locations where configuration data might be stored
    /// </summary>
    public enum ExternalMedia
    {
        /// <summary>
        /// Never use
        /// </summary>
        None,
        /// <summary>
        /// SD Card
        /// </summary>
        SDCard,
        /// <summary>
        /// USB Memory stick
        /// </summary>
        USBMemory,
        /// <summary>
        /// Save to SD Card
        /// </summary>
        SDCardSave,
        /// <summary>
        /// Save to USB Memory stick
        /// </summary>
        USBMemorySave,
        /// <summary>
        /// Network Store
        /// </summary>
        NetworkStore,
        /// <summary>
        /// Network Store used for save
        /// </summary>
        MediaNetworkStoreSave,
        /// <summary>
        /// Network Store is not online
        /// </summary>
        NetworkStoreNotOnline
    }

    /// <summary>
    /// Defines the locations from which patient data are retrieved
    /// </summary>
    public enum PatientDataDeviceEnum
    {
        /// <summary>
        /// USB Memory
        /// </summary>
        USB,
        /// <summary>
        /// SD Card
        /// </summary>
        SDCard,
        /// <summary>
        /// Network store
        /// </summary>
        Network
    }
}
