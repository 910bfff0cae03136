// Stand-in for the road tool's namespace, which scene_manager imports and does not use.
namespace EasyRoads3Dv3
{
}
