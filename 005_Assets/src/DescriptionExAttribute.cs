using System;

/// <summary>
/// 属性的缩写类说明
/// </summary>
public class DescriptionExAttribute : System.Attribute
{
    private string description = string.Empty;

    /// <summary>
    /// 属性枚举说明
    /// </summary>
    public DescriptionExAttribute()
    {
    }

    /// <summary>
    /// 属性枚举说明
    /// </summary>
    /// <param name="desc"></param>
    public DescriptionExAttribute(string desc)
    {
        description = desc;
    }

    /// <summary>
    /// 说明显示
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        return description;
    }

    /// <summary>
    /// 获得说明
    /// </summary>
    public string Description
    {
        get
        {
            return description;
        }
    }

    // 获得 hash 值
    public override int GetHashCode()
    {
        // All instances hash alike so that Equals, which treats an empty description as matching
        // any other, stays consistent with hashing.
        return 0;
    }

    /// <summary>
    /// 等号复写
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public override bool Equals(object obj)
    {
        if (obj is DescriptionExAttribute)
        {
            DescriptionExAttribute a = (DescriptionExAttribute)obj;

            // An empty description on either side counts as equal, so this relation is not
            // transitive.
            if (description == string.Empty || a.description == string.Empty)
            {
                // 只要任何一个 enum 未说明内容，则判定为是。
                // 测试 Enum.ToString 时，有时会传入类型，则任何定义都没用。
                return true;
            }

            return this.description == a.description;
        }
        return false;
    }
}
