// How a car model's prefab is built: Old cars take the skin on their wheels too (CarResourceManager).
public enum CarSetupType { Old, New }
