/*
 * Startup step that builds the GUI layer stack. It resolves the layer holder from the container,
 * registers popup, top-window and error layers on the UI root's transforms, and attaches the
 * holder under the main transform.
 */
using Common;
using UnityEngine;
using Zenject;

namespace Match3Museum
{
	public class PreInitGUICommand: Command
	{
		private readonly DiContainer _container;
		private readonly IUIRoot _uiRoot;

		[Inject]
		public PreInitGUICommand(DiContainer container, IUIRoot uiRoot)
		{
			_container = container;
			_uiRoot = uiRoot;
		}

		public override void Do()
		{
			var layerHolder = _container.Resolve<IGUILayerHolder>();
			layerHolder.AddLayer(GUILayer.Popups, _uiRoot.PopupsTransform);
			layerHolder.AddLayer(GUILayer.TopWindows, _uiRoot.TopTransform);
			layerHolder.AddLayer(GUILayer.Error, _uiRoot.ErrorTransform);
			
			_uiRoot.Attach(layerHolder.Transform , _uiRoot.MainTransform);
			
			// This is reset after Attach, so the holder sits at its parent's origin whatever
			// offset it had when attached.
			layerHolder.Transform.localPosition = Vector3.zero;
			
			OnDone();
		}
	}
}
