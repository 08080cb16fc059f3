/*
 * Two modes for generation: with or without repetition.
 */
namespace Facilities.classes
{
	public enum GenerateOption
	{
		WithoutRepetition,
		WithRepetition
	}
}
