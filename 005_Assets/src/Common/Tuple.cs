namespace Common
{
	/// <summary>
	/// Simple tuple of two elements, that provides its members via their type.<br/>
	/// <b>Consider using only for very short chains with unambiguous member types.</b>
	/// Long chains of prolonged tuples(method(method(Tuple(Tuple), method(...)) are not recommended in favor 
	/// of creating "real" temporary objects with nice readable members.
	/// Immutable.
	/// </summary>
	public class Tuple<T1, T2>
	{
		/// <summary>
		/// Creates the tuple with two members.
		/// </summary>
		/// <param name="t1">T1.</param>
		/// <param name="t2">T2.</param>
		public Tuple(T1 t1, T2 t2)
		{
			// The setters are private and are set only here, so members do not change after
			// construction. A mutable T1 or T2 can still change internally.
			First = t1;
			Second = t2;
		}

		/// <summary>
		/// Gets the first member.
		/// </summary>
		/// <value>The first member.</value>
		public T1 First { get; private set; }

		/// <summary>
		/// Gets the second member.
		/// </summary>
		/// <value>The second member.</value>
		public T2 Second { get; private set; }
	}
}
