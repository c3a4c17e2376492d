/*
 * Sets up and drives a UI masking overlay built from pooled shape objects and a render texture.
 * Initialize must run first, because it creates the shape pool and the mask component that Show,
 * Hide, GetShape and ReturnShape all use. Initialize loads the shapes pool config, has the pool
 * manager build a pool parented under the UI root's mask transform, and instantiates the mask root
 * prefab on the fade layer. It then gives the mask a texture scaled from the screen size and binds
 * it to the UI mask camera. Show and Hide toggle the mask's Image together with the mask
 * component.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Match3Museum;


namespace Common
    {
    public class MaskUIController : IMaskUIController
        {
        private IPoolConfig<TypeOfShape, ShapePoolData> _poolShapesConfig;
        private IPoolGameObjectsManager<TypeOfShape, ShapePoolData, IMaskShape> _poolShapes;
        private IMaskUIComponent _maskUIComponent;

        private readonly IPoolManager _poolManager;
        private readonly IUIRoot _uiRoot;
        private readonly IGUILayerHolder _layers;
        private readonly IConfigs _config;
        private readonly IResourcesManager _resourcesManager;

        public MaskUIController(IPoolManager poolManager, IUIRoot uiRoot, IResourcesManager resourcesManager,
            IGUILayerHolder layers, IConfigs config)
            {
            _poolManager = poolManager;
            _uiRoot = uiRoot;
            _layers = layers;
            _config = config;
            _resourcesManager = resourcesManager;
            }

        public void Show()
            {
            // Show enables the Image before showing the component, and Hide undoes the two steps
            // in reverse order.
            _uiRoot.MaskTransform.GetComponentInChildren<Image>().enabled = true;
            _maskUIComponent.Show();
            }

        public void Hide()
            {
            _maskUIComponent.Hide();
            _uiRoot.MaskTransform.GetComponentInChildren<Image>().enabled = false;
            }

        public IMaskShape GetShape(TypeOfShape typeShape)
            {
            var shape = _poolShapes.GetItem(typeShape);
            // Shapes are deactivated in ReturnShape, so a reused shape has to be switched back on
            // here.
            shape.GameObject.SetActive(true);
            return shape;
            }

        public void ReturnShape(IMaskShape shape)
            {
            shape.GameObject.SetActive(false);
            // The shape's own TypeOfShape is the key, so the shape goes back to the pool for that
            // type.
            _poolShapes.ReturnItem(shape.TypeOfShape, shape);
            }

        public void Initialize()
            {
            _poolShapesConfig = Resources.Load<ShapesPoolConfig>("configs/ShapesPoolConfig");
            // The config is initialized before the pool manager receives it.
            _poolShapesConfig.Initialize();
            var theType = typeof(PoolShapesManager<TypeOfShape, ShapePoolData, IMaskShape>);
            // Create's result is cast to the concrete pool type, so any other type throws
            // InvalidCastException.
            _poolShapes = (PoolShapesManager<TypeOfShape, ShapePoolData, IMaskShape>) _poolManager.Create(theType,
                _poolShapesConfig, _uiRoot.MaskTransform);
            var maskPrefab = _resourcesManager.LoadResource<GameObject>("MaskRoot");
            var maskRoot = UnityEngine.Object.Instantiate(maskPrefab);
            _maskUIComponent = maskRoot.GetComponent<IMaskUIComponent>();
            _maskUIComponent.SetParent(_layers.GetLayer(GUILayer.FadeLayer));
            // A 1920x1080 screen with a coefficient of 0.1 gives a 192x108 texture, and the int
            // casts drop any fraction.
            _maskUIComponent.CreateTexture((int)(Screen.width * _config.FadeTextureScaleCoeff),
                (int)(Screen.height * _config.FadeTextureScaleCoeff));
            _maskUIComponent.AssignRTToCamera(_uiRoot.GetCameraByTag(CameraTag.Camera_UI_Mask));
            }
        }
    }
