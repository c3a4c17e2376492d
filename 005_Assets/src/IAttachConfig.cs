/*
 * Lists attach point names and lets new ones be added.
 */
using System.Collections.Generic;

public interface IAttachConfig
{
    List<string> GetAllAttachPointNames();

    void AddAttachPointName(string name);
}
