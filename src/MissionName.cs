/*
 * Identifiers for the sixteen levels, numbered from zero at Mission1; the level number is the value
 * plus one, and each name is the name of the level's prefab.
 */

public enum MissionName
{
    Mission1,
    Mission2,
    Mission3,
    Mission4,
    Mission5,
    Mission6,
    Mission7,
    Mission8,
    Mission9,
    Mission10,
    Mission11,
    Mission12,
    Mission13,
    Mission14,
    Mission15,
    Mission16
}
