/*
 * Checks TerrainSurface's static lookups of texture layer weights under a world position against a
 * hand-built terrain. xUnit creates a new instance for each test, so every test gets a freshly
 * loaded scene and terrain; parallel runs are switched off because the tests share that scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TerrainSurfaceTests
{
    readonly GameObject terrainObject;

    /// <summary>A 1000 by 1000 terrain at (100, 0, 200) with a 4 by 4 map of two layers, all on layer 0
    /// but the cell x 2, z 1 (0.25, 0.75) and the cell x 0, z 3 (0.5, 0.5).</summary>
    public TerrainSurfaceTests()
    {
        SceneManager.LoadScene("TerrainTest");
        terrainObject = new GameObject("Terrain");
        terrainObject.transform.position = new Vector3(100f, 0f, 200f);
        TerrainData data = new TerrainData { size = new Vector3(1000f, 50f, 1000f), alphamapResolution = 4 };
        float[,,] map = new float[4, 4, 2];
        for (int z = 0; z < 4; z++)
            for (int x = 0; x < 4; x++)
                map[z, x, 0] = 1f;
        map[1, 2, 0] = 0.25f;
        map[1, 2, 1] = 0.75f;
        map[3, 0, 0] = map[3, 0, 1] = 0.5f;
        data.SetAlphamaps(0, 0, map);
        terrainObject.AddComponent<Terrain>().terrainData = data;
    }

    [Fact]
    public void GetTextureMixGivesTheLayerWeightsUnderAWorldPosition()
    {
        // Cells are 250 units wide: (725, 575) lies 625 and 375 in, cell x 2, z 1; (725, 200)
        // falls in row z 0; and (-300, 1300), outside the terrain, must give the nearest edge cell
        // x 0, z 3.
        Assert.Equal(new[] { 0.25f, 0.75f }, TerrainSurface.GetTextureMix(new Vector3(725f, 0f, 575f)));
        Assert.Equal(new[] { 1f, 0f }, TerrainSurface.GetTextureMix(new Vector3(725f, 0f, 200f)));
        Assert.Equal(new[] { 0.5f, 0.5f }, TerrainSurface.GetTextureMix(new Vector3(-300f, 0f, 1300f)));

        terrainObject.SetActive(false);
        Assert.Null(TerrainSurface.GetTextureMix(new Vector3(725f, 0f, 575f)));
    }

    [Fact]
    public void GetMainTextureGivesTheHeaviestLayerWithTiesToTheLowerIndex()
    {
        Assert.Equal(1, TerrainSurface.GetMainTexture(new Vector3(725f, 0f, 575f)));
        // (150, 1150) falls in cell x 0, z 3, an even split, so index 0 wins; a disabled terrain
        // also yields 0.
        Assert.Equal(0, TerrainSurface.GetMainTexture(new Vector3(150f, 0f, 1150f)));

        terrainObject.SetActive(false);
        Assert.Equal(0, TerrainSurface.GetMainTexture(new Vector3(725f, 0f, 575f)));
    }
}
