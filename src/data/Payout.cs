/*
 * Declares a Payout class that holds no data and only has an empty parameterless constructor.
 */
namespace PTD.data {
	class Payout {
		public Payout() {
		}
	}
}
