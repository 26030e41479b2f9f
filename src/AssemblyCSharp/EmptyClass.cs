/*
 * Declares a public class with an empty parameterless constructor and no other members.
 */
namespace AssemblyCSharp
{
	public class EmptyClass
	{
		public EmptyClass ()
		{
		}
	}
}
