/*
 * Holds the celebration items, with a Load call and a Loaded event.
 */
using System;
using System.Collections.Generic;

public interface ICelebrationsConfig
{
    List<ICelebrationConfigItem> Items { get; }

    event EventHandler Loaded;

    void Load();
}
