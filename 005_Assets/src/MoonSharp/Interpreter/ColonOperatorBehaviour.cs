namespace MoonSharp.Interpreter
{
	/// <summary>
	/// Describes the behaviour of the colon operators
	/// </summary>
	public enum ColonOperatorBehaviour
	{
		/// <summary>
		/// In this case, the colon will be handled as a dot applied on userdata objects via static binding. This means that the ":" (Colon) operator will
		/// fail if invoked on a non-visible members. MoonSharp 1.x/2.x/3.x/4.x behaviour.
		/// </summary>
		TreatAsDot = 0,

		/// <summary>
		/// In this case, the behaviour of colon is as follows. For CLR members, it's the same as <see cref="TreatAsDot"/>. For dispatched members (like META_INDEX metamethods), a dynamic value serving as 
		/// "self" is passed. Detailed behaviour: obj:meth(a,b,c) is converted to obj.meth(*dynamic obj*, a, b, c). Compare this to <code>TreatAsDot</code> where
		/// obj:meth(a,b,c) would be converted to obj.meth(obj, a, b, c).
		/// </summary>
		TreatAsDotOnUserData = 1,

		/// <summary>
		/// In this case, the behaviour of colon is as follows. For CLR members, innaccessible members are considered visible. For dispatched members (like META_INDEX metamethods), a dynamic value serving as 
		/// "self" is passed. Detailed behaviour: obj:meth(a,b,c) is converted to obj.meth(*dynamic obj*, a, b, c). Compare this to <code>TreatAsDot</code> where
		/// obj:meth(a,b,c) would be converted to obj.meth(obj, a, b, c).
		/// </summary>
		TreatAsColon = 2,
	}
}
