/*
 * Checks the museum map end to end: each test boots a fresh game on its own temporary save folder
 * through Game.Start, resolves the map, character, camera, wardrobe and flowchart services from
 * the scene's container, and drives them by direct calls, HUD clicks or host pointer input. Frames
 * are stepped with Program.RunUntil, either until a condition holds or for a set count when the
 * condition is never true. The save written by one start can be read back by a second start on the
 * same folder. A class fixture points the game's web client at a local server for the whole class.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common.NewItemsNotifications;
using Assets.scripts.Common.Scenarios.Global.Commands;
using Common;
using Fungus;
using Match3Museum.Popup;
using UnityEngine;
using Xunit;

namespace Match3Museum.Tests
{
    /// <summary>
    /// IClassFixture makes xUnit build one ServerFixture for all tests here; it sets the server URL
    /// variable before any game starts and stops the server once the class is done.
    /// </summary>
    public class MuseumMapTests : IClassFixture<ServerFixture>
    {
        [Fact]
        public void FromTheStartTheMuseumLoadsGraceStandsAtHerPointAndWalksAroundTheWall()
        {
            var container = Game.Start(Game.NewSaveFolder()).Container;
            var flowchart = container.Resolve<IFlowchart>();
            // Waiting until the flowchart rests lets the opening story blocks place Grace before
            // her position is read.
            Program.RunUntil(flowchart.IsInRestingState, Program.FrameLimit);
            var map = container.Resolve<ILocationMap>();
            var grace = container.Resolve<ICharactersManager>().GetCharacterByName("grace");
            Assert.Equal(MapNames.general_museum, map.GetLoadedMapName());
            Assert.Equal(new Vector2(0f, 1.5f), grace.Position);

            // Tile indexes that count as walls on the general museum map; the path check samples
            // Grace's tile every frame, so even one frame on a wall fails the test.
            var walls = new[] { 3, 11, 19, 27 };
            var crossed = false;
            container.Resolve<ICharacterMoveManager>().MoveCharacterToPoint("", "grace", "egypt_hall", CharacterDirection.Left);
            // The |= keeps crossed true once any sampled frame lands on a wall; the loop ends when
            // Grace's move transaction is over.
            Program.RunUntil(() => { crossed |= walls.Contains(map.Map.GetIndexFromVisualPosition(grace.Position)); return !grace.IsActiveTransaction; }, Program.FrameLimit);
            Assert.Equal(new Vector2(4f, 3.5f), grace.Position);
            Assert.False(crossed);
        }

        [Fact]
        public void AMapsDynamicTileStaysLockedUntilUnlocked()
        {
            var container = Game.Start(Game.NewSaveFolder()).Container;
            var map = container.Resolve<ILocationMap>();
            var tiles = container.Resolve<IDynamicTiles>();
            // The config change comes before LoadMap, because the locked state is read only after
            // a map load.
            container.Resolve<ILocationsConfig>().GetLocationByName(MapNames.general_museum).dynamicTiles.Add(2);

            map.LoadMap(MapNames.general_museum);
            Assert.True(tiles.IsTileLocked(2));
            tiles.UnlockTile(MapNames.general_museum, 2);
            // The map is loaded again so the unlock is checked after a reload.
            map.LoadMap(MapNames.general_museum);
            Assert.False(tiles.IsTileLocked(2));
        }

        [Fact]
        public void ASecondStartLoadsTheSavedLocationAndResumesTheSavedBlock()
        {
            // Both starts share this folder, so the second start reads the save.json that Save
            // writes below.
            var folder = Game.NewSaveFolder();
            var container = Game.Start(folder).Container;
            Program.RunUntil(container.Resolve<IFlowchart>().IsInRestingState, Program.FrameLimit);
            // Grace is moved while general_museum is loaded; her position is checked at the end,
            // once that map is loaded again.
            container.Resolve<ICharactersManager>().GetCharacterByName("grace").Move(new Vector3(4f, 3.5f));
            container.Resolve<ILocationMap>().LoadMap(MapNames.egypt);
            container.Resolve<ISaveManager>().Save();

            container = Game.Start(folder).Container;

            var map = container.Resolve<ILocationMap>();
            Assert.Equal(MapNames.egypt, map.GetLoadedMapName());
            // Assert.Single fails unless exactly one block is running after the restart.
            var block = Assert.Single(container.Resolve<IFlowchart>().GetExecutingBlocks());
            Assert.Equal("chapter1_intro", block.BlockName);
            Assert.IsType<NeverEndsCommand>(block.ActiveCommand);
            map.LoadMap(MapNames.general_museum);
            Assert.Equal(new Vector2(4f, 3.5f), container.Resolve<ICharactersManager>().GetCharacterByName("grace").Position);
        }

        [Fact]
        public void AHiddenHallsGhostsAreRemovedAndABoughtImprovementShows()
        {
            var container = Game.Start(Game.NewSaveFolder()).Container;
            var objects = container.Resolve<IInteractiveObjectManager>();
            // Four ghosts fly when the game starts; hiding the egypt shadow leaves only the two in
            // greece.
            Assert.Equal(4, Object.FindObjectsOfType<GhostFly>().Length);
            Assert.True(objects.IsInteractiveObjectShown(InteractiveObjectsNames.museum_egypt_shadow));
            Assert.False(objects.IsInteractiveObjectShown(InteractiveObjectsNames.museum_egypt_cat));

            objects.HideInteractiveObject(InteractiveObjectsNames.museum_egypt_shadow, true, false);
            // The price is 0, so the purchase does not depend on the player's currency.
            container.Resolve<IInteractiveObjectsController>().Buy(InteractiveObjectsNames.museum_egypt_cat, 0, true);
            // The never-true condition spends the whole limit of one frame, giving the hide and
            // the buy a frame to take effect.
            Program.RunUntil(() => false, 1);

            Assert.Equal(new[] { MuseumLocation.greece, MuseumLocation.greece }, Object.FindObjectsOfType<GhostFly>().Select(g => g.location));
            Assert.False(objects.IsInteractiveObjectShown(InteractiveObjectsNames.museum_egypt_shadow));
            Assert.True(objects.IsInteractiveObjectShown(InteractiveObjectsNames.museum_egypt_cat));
        }

        [Fact]
        public void TheCameraFollowsADragWithinTheMap()
        {
            var container = Game.Start(Game.NewSaveFolder()).Container;
            var camera = Camera.main.transform;
            camera.position = new Vector3(1f, 3f);
            // MovePointer takes effect from the next frame, so a frame is run after each call: the
            // first registers the press at (500, 900), the second the drag to (400, 800).
            Input.MovePointer(new Vector3(500f, 900f), true);
            Program.RunUntil(() => false, 1);
            Input.MovePointer(new Vector3(400f, 800f), true);
            Program.RunUntil(() => false, 1);
            // A drag of 100 pixels left and down moves the camera up in both x and y.
            Assert.True(camera.position.x > 1f && camera.position.y > 3f);

            // Releasing far off-screen drives the camera to (8, 7), the bound it is held to,
            // instead of following the pointer out of the map.
            Input.MovePointer(new Vector3(-90000f, -90000f), false);
            Program.RunUntil(() => false, 2);
            Assert.Equal(new Vector3(8f, 7f), camera.position);

            var toShadow = container.Resolve<IPoolManager>().Create<MoveCameraToInteractiveScenarioCommand>(InteractiveObjectsNames.museum_egypt_shadow);
            var arrived = false;
            // The handler is attached before Execute so the finish cannot be missed.
            toShadow.Finished += (s, e) => arrived = true;
            toShadow.Execute();
            Program.RunUntil(() => arrived, Program.FrameLimit);
            Assert.Equal(new Vector3(4f, 3.5f), camera.position);
        }

        /// <summary>
        /// The objective window's wardrobe tab: its opening clears the wardrobe's new-item marks,
        /// and an outfit's toggle dresses grace once the outfit is owned.
        /// </summary>
        [Fact]
        public void AnOutfitTheStoryMadeAvailableDressesGraceOnceOwnedAndChosenInTheWardrobe()
        {
            var container = Game.Start(Game.NewSaveFolder()).Container;
            Program.RunUntil(container.Resolve<IFlowchart>().IsInRestingState, Program.FrameLimit);
            var wardrobe = container.Resolve<ICharactersCustomizationManager>();
            var grace = (EntityController)container.Resolve<ICharactersManager>().GetCharacterByName("grace");
            var newItems = container.Resolve<INewItemsManager>();
            var tabs = new List<ObjectiveTabsType>();
            ((IObjectiveWindowController)container.Resolve<IUIManager>().GetWindow(LogicAtomWindow.OBJECTIVE_WINDOW)).TabChanged += (s, e) => tabs.Add(e.SomeObject.To);
            Assert.Contains("grace_explorer", newItems.GetItems(NewItemTypes.Customization).Select(i => i.Id));

            Game.ClickHud("_openObjectiveButton");
            // Null event data is enough here, since the test expects Tasks, shown on opening, then
            // Wardrobe after this click.
            Object.FindObjectOfType<ObjectiveWindow>().Tabs[1].ToggleTabData.Toggle.OnPointerClick(null);
            Assert.Equal(new[] { ObjectiveTabsType.Tasks, ObjectiveTabsType.Wardrobe }, tabs);
            Assert.Empty(newItems.GetItems(NewItemTypes.Customization));
            // The wardrobe visual with Id 1 is taken as the grace_explorer outfit, and its
            // DisabledToggle as the choice control.
            var explorer = Object.FindObjectsOfType<CustomizationObjectiveVisual>().Single(v => v.Id == 1).GetComponentInChildren<DisabledToggle>();
            explorer.OnPointerClick(null);
            // A click before the outfit is owned leaves the default skin on.
            Assert.Equal("grace", grace.Skin.name);
            wardrobe.MarkAsOwned("grace_explorer", true);
            explorer.OnPointerClick(null);
            Assert.Equal("grace_explorer", grace.Skin.name);
        }

        [Fact]
        public void NoPathLeadsToAWalledInPoint()
        {
            var container = Game.Start(Game.NewSaveFolder()).Container;
            var map = container.Resolve<ILocationMap>();
            // Grace is placed at (0, 1.5) on the general museum map so that the walls set below
            // decide the path.
            container.Resolve<ICharactersManager>().AddInSave(MapNames.general_museum, "grace", "grace", CharacterDirection.Bottom, new Vector3(0f, 1.5f), "", 1f, 20f);
            var grace = container.Resolve<ICharactersManager>().GetCharacterByName("grace");
            foreach (var tile in new[] { 12, 14, 5, 21 })
            {
                // These four tiles are turned into walls so that, as the test expects, no path
                // reaches egypt_hall.
                map.Map.SetPassability(tile, TypeOfTile.wall);
            }

            container.Resolve<ICharacterMoveManager>().MoveCharacterToPoint("", "grace", "egypt_hall", CharacterDirection.Left);
            // Two frames are enough for the mover to give up; Grace must have no active
            // transaction and must not have moved.
            Program.RunUntil(() => false, 2);

            Assert.False(grace.IsActiveTransaction);
            Assert.Equal(new Vector2(0f, 1.5f), grace.Position);
        }

        [Fact]
        public void ChangeCharacterPositionSerializedAndRestoredKeepsItsSpawnPoint()
        {
            var source = new GameObject("block").AddComponent<ChangeCharacterPosition>();
            // FromJsonOverwrite sets the serialized respawn point field as the Unity inspector
            // would.
            JsonUtility.FromJsonOverwrite("{\"nameRespawnPoint\": \"egypt_hall\"}", source);

            var saved = source.Serialize();
            // Serialize stores the command's class name; the type is looked up in the assembly
            // holding Fungus.Command and added as a fresh component, so DeSerialize fills an empty
            // object.
            var restored = (Fungus.Command)new GameObject("restored").AddComponent(typeof(Fungus.Command).Assembly.GetType((string)saved["className"]));
            restored.DeSerialize(saved);

            Assert.Equal("egypt_hall", ((ChangeCharacterPosition)restored).NameRespawnPoint);
        }
    }
}
