// Stand-in for InControl's binding types (namespace InControl), named by the project's BindingSourceListener; not the real library.
namespace InControl
{
	/// <summary>What a listener found bound (nothing of it is read by the project).</summary>
	public class BindingSource
	{
	}

	/// <summary>Options of a binding listen (nothing of it is read by the project).</summary>
	public class BindingListenOptions
	{
	}
}
