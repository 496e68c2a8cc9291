namespace Html.Engine.Domain.Core
{
	/// <summary>
	/// Specifies the type of container.
	/// </summary>
	public enum ContainerType
	{
		#region -- Containers --

		/// <summary>
		/// Specifies the section tag.
		/// </summary>
		Section = 0x0000,

		#endregion
	}
}
