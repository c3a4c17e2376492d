namespace Assets.External.Match3.scripts._impl.CelebrationsManager {
    /// <summary>
    /// Set in the inspector on a proxy HUD component; no member is named in code.
    /// </summary>
    public enum CelebrationProxyHUDComponentType {
    }
}
