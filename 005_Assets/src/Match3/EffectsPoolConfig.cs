/*
 * Indexes effect pool settings by effect type for lookup. Initialize must be called before
 * GetData, and an effect type with no entry yields null.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Match3
{
    [System.Serializable]
public class EffectsPoolConfig : ScriptableObject, IPoolConfig< TypeOfEffect , EffectsPoolData > 
{
 
  [SerializeField] private List<EffectsPoolData> _data = new List<EffectsPoolData>();


  private Dictionary< TypeOfEffect , EffectsPoolData > _dataDic = new Dictionary< TypeOfEffect , EffectsPoolData >();

  public void Initialize()
  {
    _dataDic.Clear();
    
    for(int i = 0; i < _data.Count; ++i)
    {
      EffectsPoolData tmp = _data[ i ];
      // Each entry's int type is cast back to TypeOfEffect. A later entry with the same type
      // replaces an earlier one instead of throwing.
      _dataDic[ ( TypeOfEffect )tmp.GetDataType() ] = tmp;
    }
  }

  public EffectsPoolData GetData( TypeOfEffect typeEffect )
  {
    if ( _dataDic.ContainsKey( typeEffect ) )
    {
      return _dataDic[ typeEffect ];
    }
    return null;
  }

  /// <summary>
  /// The enum overload returns the enum's identifier, and the string overload returns its argument
  /// unchanged.
  /// </summary>
  public string GetName( TypeOfEffect typeEffect ) { return typeEffect.ToString(); }

  public string GetName( string effect )
  {
    return effect;
  }
}
}
