/*
 * Defines integer command IDs as constants, grouped by high byte: 0x0100 goes to a fixture, 0x0201
 * to 0x0209 create containers, fixtures and methods, and 0x0301 and 0x0302 cover reports and style
 * listing.
 */
namespace Expect.VisualStudio.Extensions
{
	static class CommandIDs
	{
		public const int cmdidGoToFixture = 0x0100;
		/// <summary>
		/// The creation IDs run from 0x0201 to 0x0209 with no gaps.
		/// </summary>
		public const int cmdidCreateContainerMethod = 0x0201;
		public const int cmdidCreateContainerMethodWithFixtureData = 0x0202;
		public const int cmdidCreateFixtureClass = 0x0203;
		public const int cmdidCreateActorFixtureClass = 0x0204;
		public const int cmdidCreateColumnFixtureClass = 0x0205;
		public const int cmdidCreateSpecificationMethod = 0x0206;
		public const int cmdidCreateSpecificationMethodWithFixtureData = 0x0207;
		public const int cmdidCreateActorFixtureMethod = 0x0208;
		public const int cmdidCreateObjectFeedFixtureClass = 0x0209;
		public const int cmdidGenerateReport = 0x0301;
		public const int cmdidListStyles = 0x0302;
	}
}
