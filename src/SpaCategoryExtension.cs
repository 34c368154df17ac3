/// <summary>
/// The tool prefab of a spa category under Resources; None has no tool.
/// </summary>
public static class SpaCategoryExtension
{
	public static string GetPlantName(this SpaCategory pCategory)
	{
		if (pCategory == SpaCategory.None) {
			return null;
		}
		return "Spa/Plant_" + pCategory;
	}
}
