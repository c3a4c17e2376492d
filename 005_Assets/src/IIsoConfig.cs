/*
 * Keeps a list of tags that can be added to and read back.
 */
using System.Collections.Generic;

public interface IIsoConfig
{
    void AddTag(string tag);

    List<string> GetAllTags();
}
