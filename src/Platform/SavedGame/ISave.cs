/*
 * Exposes a save's version and cloud-save setting, and sets its cloud timestamp.
 */
using System;

namespace Platform.SavedGame
{
    public interface ISave
    {
        long Version { get; }

        bool IsCloudSaveEnabled { get; }

        void SetCloudTimestamp(DateTime timestamp);
    }
}
