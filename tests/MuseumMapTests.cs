using System.Linq;
using Assets.scripts.Common.Scenarios.Global.Commands;
using Common;
using UnityEngine;
using Xunit;

namespace Match3Museum.Tests
{
    public class MuseumMapTests : IClassFixture<ServerFixture>
    {
        [Fact]
        public void ACharacterWalksAroundTheWallToItsPoint()
        {
            var container = Game.Start(Game.NewSaveFolder()).Container;
            var map = container.Resolve<ILocationMap>();
            map.LoadMap(MapNames.general_museum);
            container.Resolve<ICharactersManager>().AddInSave(MapNames.general_museum, "grace", "grace", CharacterDirection.Bottom, new Vector3(0f, 1.5f), "", 1f, 20f);
            var grace = container.Resolve<ICharactersManager>().GetCharacterByName("grace");
            var walls = new[] { 3, 11, 19, 27 };
            var crossed = false;
            container.Resolve<ICharacterMoveManager>().MoveCharacterToPoint("", "grace", "egypt_hall", CharacterDirection.Left);
            Program.RunUntil(() => { crossed |= walls.Contains(map.Map.GetIndexFromVisualPosition(grace.Position)); return !grace.IsActiveTransaction; }, 600);
            Assert.Equal(new Vector2(4f, 3.5f), grace.Position);
            Assert.False(crossed);
        }

        [Fact]
        public void AHiddenHallsGhostsAreRemovedAndABoughtImprovementShows()
        {
            var container = Game.Start(Game.NewSaveFolder()).Container;
            container.Resolve<ILocationMap>().LoadMap(MapNames.general_museum);
            var objects = container.Resolve<IInteractiveObjectManager>();
            Assert.Equal(4, Object.FindObjectsOfType<GhostFly>().Length);
            Assert.True(objects.IsInteractiveObjectShown(InteractiveObjectsNames.museum_egypt_shadow));
            Assert.False(objects.IsInteractiveObjectShown(InteractiveObjectsNames.museum_egypt_cat));

            objects.HideInteractiveObject(InteractiveObjectsNames.museum_egypt_shadow, true, false);
            container.Resolve<IInteractiveObjectsController>().Buy(InteractiveObjectsNames.museum_egypt_cat, 0, true);
            Program.RunUntil(() => false, 1);

            Assert.Equal(new[] { MuseumLocation.greece, MuseumLocation.greece }, Object.FindObjectsOfType<GhostFly>().Select(g => g.location));
            Assert.False(objects.IsInteractiveObjectShown(InteractiveObjectsNames.museum_egypt_shadow));
            Assert.True(objects.IsInteractiveObjectShown(InteractiveObjectsNames.museum_egypt_cat));
        }

        [Fact]
        public void TheCameraFollowsADragWithinTheMap()
        {
            var container = Game.Start(Game.NewSaveFolder()).Container;
            container.Resolve<ILocationMap>().LoadMap(MapNames.general_museum);
            var camera = Camera.main.transform;
            camera.position = new Vector3(1f, 3f);
            Input.MovePointer(new Vector3(500f, 900f), true);
            Program.RunUntil(() => false, 1);
            Input.MovePointer(new Vector3(400f, 800f), true);
            Program.RunUntil(() => false, 1);
            Assert.True(camera.position.x > 1f && camera.position.y > 3f);

            Input.MovePointer(new Vector3(-90000f, -90000f), false);
            Program.RunUntil(() => false, 2);
            Assert.Equal(new Vector3(8f, 7f), camera.position);

            var toShadow = container.Resolve<IPoolManager>().Create<MoveCameraToInteractiveScenarioCommand>(InteractiveObjectsNames.museum_egypt_shadow);
            var arrived = false;
            toShadow.Finished += (s, e) => arrived = true;
            toShadow.Execute();
            Program.RunUntil(() => arrived, 120);
            Assert.Equal(new Vector3(4f, 3.5f), camera.position);
        }

        [Fact]
        public void AChosenOutfitDressesTheCharacterOnTheMap()
        {
            var container = Game.Start(Game.NewSaveFolder()).Container;
            container.Resolve<ILocationMap>().LoadMap(MapNames.general_museum);
            container.Resolve<ICharactersManager>().AddInSave(MapNames.general_museum, "grace", "grace", CharacterDirection.Bottom, Vector3.zero, "", 1f, 1f);
            var wardrobe = container.Resolve<ICharactersCustomizationManager>();
            var grace = (EntityController)container.Resolve<ICharactersManager>().GetCharacterByName("grace");
            Assert.Equal("grace", grace.Skin.name);

            wardrobe.ChooseAppearance("grace_explorer");
            Assert.Equal("grace", grace.Skin.name);
            wardrobe.SetAppearanceAvailable("grace_explorer", true);
            wardrobe.MarkAsOwned("grace_explorer", true);
            wardrobe.ChooseAppearance("grace_explorer");
            Assert.Equal("grace_explorer", grace.Skin.name);
        }
    }
}
