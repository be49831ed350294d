//分离步骤
public enum FenLiStepType
{
    /// <summary>
    /// Values start at 1, so the default value 0 names no step.
    /// </summary>
    one = 1,
    two,
    three,
    four
}
