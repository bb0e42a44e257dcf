/// <summary>
/// An interface of four parameterless notifications about a ninja: hit, spawned, impaled and
/// destroyed.
/// </summary>
public interface INinjaListener {
	void NinjaHit();
	void NinjaSpawned();
	void NinjaImpaled();
	void NinjaDestroyed();
}
