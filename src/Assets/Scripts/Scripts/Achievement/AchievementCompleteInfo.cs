/*
 * A serializable class with no fields, so it holds no data.
 */
using System;

[Serializable]
public class AchievementCompleteInfo
{
}
