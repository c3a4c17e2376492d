/*
 * Command in the Match3 startup chain whose Do reports completion at once and does no other work.
 */
using Common;
using UnityEngine;

public class InitMatch3UICommand : Command
{
    private readonly IResourcesManager _resourcesManager;
    private readonly IUIRoot           _root;
    private readonly IGUILayerHolder   _layersHolder;

    public InitMatch3UICommand(
        IResourcesManager resourcesManager,
        IUIRoot root,
        IGUILayerHolder layersHolder)
    {
        _resourcesManager = resourcesManager;
        _root = root;
        _layersHolder = layersHolder;
    }

    /// <summary>
    /// Completion is signalled synchronously, inside Do.
    /// </summary>
    public override void Do()
    {
        OnDone();
    }
}
