// The Cover screen's modes as CoverEvent.modelType holds them (1 story, 2 endless, 3 garage); RankEvent uses the endless one.
public static class ModelType {
	public const int SelectMapModel = 2;
}
