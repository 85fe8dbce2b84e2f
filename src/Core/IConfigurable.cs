/*
 * A view that a controller sets up: Configure hands it the controller (or config) it shows.
 */
namespace Belsavel.Core
{
	public interface IConfigurable<T>
	{
		void Configure(T config);
	}
}
