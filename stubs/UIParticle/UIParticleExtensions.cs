// Stands in for mob-sakai's UIParticle (Coffee.UIParticleExtensions): DynamicEffectManager names the
// namespace in a using line and uses nothing from it.
namespace Coffee.UIParticleExtensions { }
