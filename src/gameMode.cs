/*
 * The modes GameScript.mode switches between; each icon carries one to switch to.
 */
using System;

[Serializable]
public enum gameMode {
	Garage,
	Interior,
	ChipTune,
	PartSelect,
	ExamineCondition,
	PartSelectMount,
	PartUnMount,
	PartMount,
	Gameplay,
	RadioOff,
	RobotEvent
}
