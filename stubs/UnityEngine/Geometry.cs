// Stand-in for UnityEngine's Rect and Bounds (Unity engine, not rebuilt): 2D rectangle and axis-aligned box value types.
using System;
using System.Globalization;

namespace UnityEngine
{
    [Serializable]
    public struct Rect : IEquatable<Rect>
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height) => (this.x, this.y, this.width, this.height) = (x, y, width, height);
        public Rect(Vector2 position, Vector2 size) => (x, y, width, height) = (position.x, position.y, size.x, size.y);

        public static Rect zero => new Rect(0f, 0f, 0f, 0f);

        public Vector2 position
        {
            get => new Vector2(x, y);
            set => (x, y) = (value.x, value.y);
        }

        public Vector2 size
        {
            get => new Vector2(width, height);
            set => (width, height) = (value.x, value.y);
        }

        public Vector2 center
        {
            get => new Vector2(x + width / 2f, y + height / 2f);
            set => (x, y) = (value.x - width / 2f, value.y - height / 2f);
        }

        public Vector2 min
        {
            get => new Vector2(xMin, yMin);
            set => (xMin, yMin) = (value.x, value.y);
        }

        public Vector2 max
        {
            get => new Vector2(xMax, yMax);
            set => (xMax, yMax) = (value.x, value.y);
        }

        public float xMin
        {
            // These getters, like yMin, xMax and yMax, order the two edges, so x = 10 with width =
            // -4 gives xMin 6 and xMax 10, and Contains accepts points of the inverted rect.
            // Unity's Rect gives xMin 10 and xMax 6, and its Contains(Vector2) is false there.
            get => Math.Min(x, x + width);
            set => (width, x) = (xMax - value, value);
        }

        public float yMin
        {
            get => Math.Min(y, y + height);
            set => (height, y) = (yMax - value, value);
        }

        public float xMax
        {
            get => Math.Max(x, x + width);
            set => width = value - x;
        }

        public float yMax
        {
            get => Math.Max(y, y + height);
            set => height = value - y;
        }

        public void Set(float x, float y, float width, float height) => this = new Rect(x, y, width, height);
        public bool Contains(Vector2 point) => point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
        public bool Contains(Vector3 point) => Contains((Vector2)point);

        public static bool operator ==(Rect lhs, Rect rhs) => lhs.x == rhs.x && lhs.y == rhs.y && lhs.width == rhs.width && lhs.height == rhs.height;
        public static bool operator !=(Rect lhs, Rect rhs) => !(lhs == rhs);
        public bool Equals(Rect other) => this == other;
        public override bool Equals(object other) => other is Rect r && this == r;
        public override int GetHashCode() => x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
    }

    [Serializable]
    public struct Bounds : IEquatable<Bounds>
    {
        [SerializeField] private Vector3 m_Center;
        [SerializeField] private Vector3 m_Extents;

        public Bounds(Vector3 center, Vector3 size) => (m_Center, m_Extents) = (center, size * 0.5f);

        public Vector3 center
        {
            get => m_Center;
            set => m_Center = value;
        }

        public Vector3 size
        {
            get => m_Extents * 2f;
            set => m_Extents = value * 0.5f;
        }

        public Vector3 min
        {
            get => m_Center - m_Extents;
            set => SetMinMax(value, max);
        }

        public Vector3 max
        {
            get => m_Center + m_Extents;
            set => SetMinMax(min, value);
        }

        public void SetMinMax(Vector3 min, Vector3 max) => (m_Extents, m_Center) = ((max - min) * 0.5f, (max + min) * 0.5f);
        public bool Contains(Vector3 point) => Vector3.Min(Vector3.Max(point, min), max).Equals(point);

        public static bool operator ==(Bounds lhs, Bounds rhs) => lhs.m_Center == rhs.m_Center && lhs.m_Extents == rhs.m_Extents;
        public static bool operator !=(Bounds lhs, Bounds rhs) => !(lhs == rhs);
        public bool Equals(Bounds other) => m_Center.Equals(other.m_Center) && m_Extents.Equals(other.m_Extents);
        public override bool Equals(object other) => other is Bounds b && Equals(b);
        public override int GetHashCode() => m_Center.GetHashCode() ^ (m_Extents.GetHashCode() << 2);
        public override string ToString() => "Center: " + m_Center + ", Extents: " + m_Extents;
    }
}
