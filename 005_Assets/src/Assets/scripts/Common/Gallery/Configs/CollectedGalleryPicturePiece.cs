/*
 * Records one collected gallery piece as a room number and a piece number, compared by value and
 * stored in a data repository. Equals, GetHashCode and the == and != operators all compare the two
 * numbers, so separate instances with the same pair match in hash-based collections. Serialize
 * writes the pair under short keys and DeSerialize reads them back, defaulting each to 0.
 */
using System;
using Match3Museum;

namespace Assets.scripts.Common.Gallery.Configs
{
    public class CollectedGalleryPicturePiece : ISerializableToRepository, IEquatable<CollectedGalleryPicturePiece>
    {
        private int _room;
        private int _pieceNumber;

        /// <summary>
        /// The parameterless constructor leaves both numbers at 0 so an instance can be filled
        /// later by DeSerialize.
        /// </summary>
        public CollectedGalleryPicturePiece()
        {
        }
        
        public CollectedGalleryPicturePiece(int room, int pieceNumber)
        {
            _room = room;
            _pieceNumber = pieceNumber;
        }

        public int Room
        {
            get { return _room; }
        }

        public int PieceNumber
        {
            get { return _pieceNumber; }
        }

        public bool Equals(CollectedGalleryPicturePiece other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return _room == other._room && _pieceNumber == other._pieceNumber;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // The exact type check means an instance of a derived type never equals this one, even
            // with the same numbers.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            return Equals((CollectedGalleryPicturePiece) obj);
        }

        public override int GetHashCode()
        {
            // Multiplying by 397 spreads the room before the XOR; for example room 1, piece 2
            // gives 397 ^ 2 = 399.
            return (_room * 397) ^ _pieceNumber;
        }

        public static bool operator ==(CollectedGalleryPicturePiece left, CollectedGalleryPicturePiece right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(CollectedGalleryPicturePiece left, CollectedGalleryPicturePiece right)
        {
            return !object.Equals(left, right);
        }

        public void Serialize(IDataRepository repo)
        {
            repo.Put("r", _room);
            repo.Put("n", _pieceNumber);
        }

        public bool DeSerialize(IDataRepository repo)
        {
            _room = repo.Get("r", 0);
            _pieceNumber = repo.Get("n", 0);
            return true;
        }

        public void Reset()
        {
            _room = 0;
            _pieceNumber = 0;
        }

        public override string ToString()
        {
            return "room " + _room + ", piece number " + _pieceNumber + ";";
        }
    }
}
