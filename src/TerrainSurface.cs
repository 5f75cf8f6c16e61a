using UnityEngine;

/// <summary> Return the terrain texture as a mix or the numeral for the one with the highest value. </summary>
public class TerrainSurface : MonoBehaviour {
    
    // Get the full texture
    public static float[] GetTextureMix(Vector3 worldPos) {
        // Get the active terrain on the current runtime level.
        Terrain t = Terrain.activeTerrain;

        // If there is no active terrain the data cannot be retrieved and we stop.
        if (t == null) {
            // Callers must handle null: it means no active terrain, not an empty mix.
            return null;
        }

        // Save the terraindata.
        TerrainData terrainData = t.terrainData;

        // Save the current active terrain position.
        Vector3 terrainPos = t.transform.position; 

        // Without terrain data nothing can be sampled.
        if (terrainData == null) {
            // Checked after the position is read, so a terrain without data still returns null.
            return null; 
        }

        // The coordinates for the current texture under the player character are set.
        int mapX = Mathf.Clamp((int)(((worldPos.x - terrainPos.x) / terrainData.size.x) * terrainData.alphamapWidth), 0, terrainData.alphamapWidth - 1);
        // Offsets are scaled from world units to alphamap cells; e.g. a 1000-unit terrain with a
        // 512-wide alphamap puts x = 500 at cell 256. Positions off the terrain take the nearest
        // edge cell.
        int mapZ = Mathf.Clamp((int)(((worldPos.z - terrainPos.z) / terrainData.size.z) * terrainData.alphamapHeight), 0, terrainData.alphamapHeight - 1);

        // The system gets the textures (sand and so on) from the position on the map that correspond to the players world position.
        float[,,] alphaMatrix = terrainData.GetAlphamaps(mapX, mapZ, 1, 1); // Sample the alphamaps at this location (1 x 1 area)

        // A new array is made for the alpha matrix.
        float[] textureMix = new float[alphaMatrix.GetUpperBound(2) + 1];

        // Loop through the texture layers of the sampled alpha matrix.
        for (int i = 0; i < textureMix.Length; i++) {
            // Copy the layer weight to the new array.
        textureMix[i] = alphaMatrix[0, 0, i];
        }

        // The mix is returned.
        return textureMix;
    }

    // The main texture method are called here.
    public static int GetMainTexture(Vector3 worldPos) {
        // Get the alpha matrix to find the field with the highest value.
        float[] textureMix = GetTextureMix(worldPos);

        // Without a mix, layer 0 is returned, so it cannot be told apart from a real first layer.
        if (textureMix == null) {
            return 0;
        }
        
        // Set variables for the highest weight and the index that holds it.
        float highestWeight = 0f;
        // Only a strictly greater weight replaces the pick, so ties keep the lower index and
        // all-zero weights return 0.
        int highestNum = 0;

        // Loop through the layer weights of the mix.
        for(int i = 0; i < textureMix.Length; i++) {

            // Check that this weight is higher than the highest weight so far.
            if (textureMix[i] > highestWeight) {
                // Set the highest numeral to the current index.
                highestNum = i;
                // Keep this weight as the highest weight.
                highestWeight = textureMix[i];
            }
        }

        // Return the highest numeral.
        return highestNum;
    }
}
