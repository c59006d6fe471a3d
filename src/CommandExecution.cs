/// <summary>
/// Names of the coroutines that ScenarioManager.Executing runs on a chunk.
/// </summary>
public static class CommandExecution
{
	public const string MovingGuardsNearPharaoh = "MovingGuardsNearPharaoh";
}
