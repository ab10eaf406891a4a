/*
 * Shows one 3D model, either a weapon or an engine, control unit or monster, on its own camera for
 * UI screens. initialize can add that camera and make it render the chosen layer. The set_camera_*
 * methods place the camera and map a rectangle in 1136 by 640 units onto its viewport. The add_*
 * methods create the model on the layer, rotate and scale it, and stop its animation. Weapons are
 * held in m_weapon and the other models in m_parts; the visibility, position and layer setters
 * apply to whichever exist, and release deletes the camera and both models.
 */
using UnityEngine;

public class CUiParts {
    /// <summary>
    /// Last rectangle given to set_camera_rect; it is stored even when there is no camera.
    /// </summary>
    private Rect m_rect = new Rect(0f, 0f, 1136f, 640f);
    private TankWeapon m_weapon;
    private GameObject2 m_parts;
    private LAYER m_layer;
    private Camera m_camera;

    public void initialize(LAYER layer = LAYER.USER_1, bool isSep = true, bool isDepth = true, int depth = 2) {
        m_layer = layer;
        if (isSep) {
            add_camera(isDepth, depth);
        }
    }

    public void release() {
        if (m_camera != null) {
            GL.DeleteCameraEx(m_camera);
        }
        if (m_weapon != null) {
            m_weapon.Delete();
            m_weapon = null;
        }
        if (m_parts != null) {
            m_parts.Delete();
            m_parts = null;
        }
    }

    public void update() {
    }

    /// <summary>
    /// Adds the layer's bit to the camera's culling mask. Masking the layer with 0x1f keeps the
    /// shift between 0 and 31, so layer 9 adds bit 512.
    /// </summary>
    private void add_camera(bool isDepth, int depth) {
        m_camera = GL.AddCameraEx();
        UnityEngine.Camera camera = m_camera;
        camera.name += " for UiParts";
        m_camera.transform.position = new Vector3(0f, 18f, -50f);
        m_camera.transform.rotation = Quaternion.Euler(17f, 0f, 0f);
        m_camera.cullingMask |= 1 << ((int)m_layer & 0x1f);
        if (isDepth) {
            m_camera.depth = depth;
        }
    }

    public void set_camera_rect(Rect rect) {
        set_camera_rect(rect.x, rect.y, rect.width, rect.height);
    }

    /// <summary>
    /// Converts to Unity's normalized viewport, whose origin is bottom-left, so y is flipped. x
    /// 100, y 40, w 400, h 300 give about (0.088, 0.469, 0.352, 0.469) before get_aspect_rect
    /// adjusts the result.
    /// </summary>
    public void set_camera_rect(float x, float y, float w, float h) {
        m_rect.Set(x, y, w, h);
        if (m_camera != null) {
            m_camera.rect = new Rect(x / 1136f, 1f - (y + h) / 640f, w / 1136f, h / 640f);
            m_camera.rect = CUiManager.get_aspect_rect(m_camera.rect);
        }
    }

    public void set_camera_pos(float x, float y, float z) {
        if (m_camera != null) {
            m_camera.transform.position = new Vector3(x, y, z);
        }
    }

    /// <summary>
    /// Cannons are rescaled from the mesh box. With s the sum of the max corner's x, y and z, the
    /// uniform scale is 8 / s * sqrt(s), which is 8 / sqrt(s), so s = 16 gives 2. Their x and y
    /// then follow the box depth. Other items only get y = 4.5 - 0.65 * max y.
    /// </summary>
    public GameObject2 add_parts_souko(int id) {
        GDCItemData itemData = new GDCItemData(id);
        GameObject2 obj;
        obj = add_parts((int)itemData.GetST_HEIKI().model, -12f, 0f, 0f, 1f);
        Vector3 minVertex;
        minVertex = new Vector3();
        Vector3 maxVertex;
        maxVertex = new Vector3();
        obj.GetMeshBox("weapon_" + string.Format("{0:D3}", itemData.GetST_HEIKI().model), ref minVertex, ref maxVertex);
        float num;
        float num2;
        if (itemData.item.item_catego == ITEM_CATEGO.CATEGO_T_TAIHOU) {
            num = -11f + maxVertex.z * 0.25f;
            num2 = 4f + maxVertex.z * 0.08f;
            float num3 = maxVertex.z + maxVertex.y + maxVertex.x;
            maxVertex.x = 8f / num3 * (float)System.Math.Sqrt(num3);
            maxVertex.y = maxVertex.x;
            maxVertex.z = maxVertex.x;
            obj.SetScl(maxVertex);
            obj.SetPosX(num);
            obj.SetPosY(num2);
        }
        else {
            num2 = 4.5f - maxVertex.y * 0.65f;
            obj.SetPosY(num2);
        }
        return obj;
    }

    public void add_parts_gacha(int id) {
        GameObject2 gameObject = add_parts_souko(id);
        // センタリング調整
        gameObject.SetPosX(gameObject.GetPosX()+1);
    }

    /// <summary>
    /// Same fit as add_parts_souko, but with a 215-degree turn, scale 1.2 and larger constants. A
    /// cannon with s = 16 gets a scale of 12 / 4 = 3.
    /// </summary>
    public void add_parts_gacha2(int id) {
        GDCItemData iTEMDATABASE = new GDCItemData(id);
        GameObject2 gameObject = add_parts((int)iTEMDATABASE.GetST_HEIKI().model, 0f, 0f, 0f, 0f, 215f, 0f, 1.2f);
        Vector3 vector;
        vector = new Vector3();
        Vector3 vector2;
        vector2 = new Vector3();
        gameObject.GetMeshBox("weapon_" + string.Format("{0:D3}", iTEMDATABASE.GetST_HEIKI().model), ref vector, ref vector2);
        float num;
        float num2;
        if (iTEMDATABASE.item.item_catego == ITEM_CATEGO.CATEGO_T_TAIHOU) {
            num = -0f + vector2.z * 0.25f;
            num2 = 2f + vector2.z * 0.12f;
            float num3 = vector2.z + vector2.y + vector2.x;
            vector2.x = 12f/ num3 * (float)System.Math.Sqrt(num3);
            vector2.y = vector2.x;
            vector2.z = vector2.x;
            gameObject.SetScl(vector2);
            gameObject.SetPosX(num);
            gameObject.SetPosY(num2);
        }
        else {
            num2 = 3.5f - vector2.y * 0.65f;
            gameObject.SetPosY(num2);
        }
    }

    public GameObject2 add_parts(int model, float px, float py, float pz, float scale) {
        return add_parts(model, px, py, pz, 0f, 210f, 0f, scale);
    }

    /// <summary>
    /// The new weapon replaces the reference in m_weapon. Its scale is the model's own scale times
    /// scale times 2, and its animation is stopped so it stands still.
    /// </summary>
    public GameObject2 add_parts(int model, float px, float py, float pz, float rx, float ry, float rz, float scale) {
        m_weapon = new TankWeapon(model);
        m_weapon.SetLayer(m_layer);
        m_weapon.SetRot(rx, ry, rz);
        m_weapon.SetScl(m_weapon.GetScl() * scale * 2f);
        m_weapon.SetPosX(px);
        m_weapon.SetPosY(py);
        m_weapon.SetPosZ(pz);
        m_weapon.StopAnim();
        return m_weapon;
    }

    /// <summary>
    /// The file name takes a two-digit number, so num 3 creates engine03 from the parts pack;
    /// add_cunit names cunit files the same way.
    /// </summary>
    public GameObject2 add_engine(int num, float px, float py, float pz, float scale) {
        m_parts = CUiManager.create_object_pack("engine" + string.Format("{0:D2}", num), "parts");
        m_parts.SetLayer(m_layer);
        m_parts.SetRotY(210f);
        m_parts.SetScl(m_parts.GetScl() * scale * 2f);
        m_parts.SetPosX(px);
        m_parts.SetPosY(py);
        m_parts.SetPosZ(pz);
        m_parts.StopAnim();
        return m_parts;
    }

    public GameObject2 add_cunit(int num, float px, float py, float pz, float scale) {
        m_parts = CUiManager.create_object_pack("cunit" + string.Format("{0:D2}", num), "parts");
        m_parts.SetLayer(m_layer);
        m_parts.SetRotY(210f);
        m_parts.SetScl(m_parts.GetScl() * scale * 2f);
        m_parts.SetPosX(px);
        m_parts.SetPosY(py);
        m_parts.SetPosZ(pz);
        m_parts.StopAnim();
        return m_parts;
    }

    /// <summary>
    /// Monsters also go into m_parts, so they share its visibility, position and layer setters with
    /// engines and control units.
    /// </summary>
    public GameObject2 add_monster(int model, float px, float py, float pz, float scale) {
        m_parts = new Enemy(model, Enemy.GetObj(model));
        m_parts.SetLayer(m_layer);
        m_parts.SetRotY(210f);
        m_parts.SetScl(m_parts.GetScl() * scale * 2f);
        m_parts.SetPosX(px);
        m_parts.SetPosY(py);
        m_parts.SetPosZ(pz);
        m_parts.StopAnim();
        return m_parts;
    }

    public void set_visible(bool bVisible) {
        if (m_weapon != null) {
            m_weapon.SetVisible(bVisible);
        }
        if (m_parts != null) {
            m_parts.SetVisible(bVisible);
        }
    }

    public void set_pos(Vector3 pos) {
        if (m_weapon != null) {
            m_weapon.SetPos(pos);
        }
        if (m_parts != null) {
            m_parts.SetPos(pos);
        }
    }

    public void set_layer(LAYER layer) {
        if (m_weapon != null) {
            m_weapon.SetLayer(layer);
        }
        if (m_parts != null) {
            m_parts.SetLayer(layer);
        }
    }

    /// <summary>
    /// Only the weapon takes a color.
    /// </summary>
    public void set_color(int d) {
        if (m_weapon != null) {
            m_weapon.SetColor(d);
        }
    }
}
