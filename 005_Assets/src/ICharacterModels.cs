/// <summary>
/// Looks up a character model by its name.
/// </summary>
public interface ICharacterModels
{
    CharacterModel GetModelByName(string name);
}
