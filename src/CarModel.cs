// The 17 drivable models. The first six are the original cars (PlayerStats counts them in this order),
// then the licensed cars in the order CarResourceManager lists their resource packs.
public enum CarModel {
	Blaze, Bullet, R18, Sunstorm, Tsunami, Vice,
	FordFiesta, Porsche911GT3, BMW328iE36, AstonMartinV12VantageGT3, DodgeViper, NissanSkyline,
	FordMustangGT, ChevroletChevelleSS, PlymouthCuda, AudiR10_1, AudiR10_2
}
