/*
 * Sets up and plays a night scene in the ValleySouthEast chunk: the leaders and sixteen Hebrews
 * shiver until a fire pillar light appears, and then Joshua pushes each Hebrew toward it.
 * Initializing spawns everyone, darkens the sky and starts the Cold gesture. Staging refers to
 * those same nicknames and to the FirePillar spot, so it depends on Initializing having spawned
 * them. Staging then hands control to a near-object task that runs Helping by name for each
 * Hebrew, and the stage ends once that task returns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PillarsOfFire : Stage
{  
	public PillarsOfFire()
    {
        
    }

    public override string StartChunk
    {
        get
        {
            return "ValleySouthEast";
        }
    }

    public override DataLocalized GetTitle
    {
        get
        {
            return new DataLocalized(
                "Pilares de Fogo",
                "Pillars of Fire"
            );
        }
    }

    public override DataLocalized GetAbout
    {
        get
        {
            return new DataLocalized(
                "Hebreus precisam enfrentar a fria noite do deserto",
                "Hebrews have to resist the cold night in the desert"
            );
        }
    }

    public override IEnumerator Initializing()
    {   
        // Each offset pairs by index with a name, so Moses stands at (-7,-7) from the End spot and
        // Joshua at (8,8); keep both arrays the same length and order.
        CharacterManager.SpawnMultiple("", "", new string[]
        {
            "Moses",
            "Aarao",
            "Miriam",
            "Joshua"
        },
        spot: "End",
        spotScenario: "ValleySouthEast",
        offset_arrayxz: new Vector2[]
        {
            new Vector2(-7,-7),
            new Vector2(-7,7),
            new Vector2(-8,8),
            new Vector2(8,8)            
        });
        // Sixteen Hebrews spawn around FirePillar within a random offset of up to 14 units, which
        // is where the fire light is added later.
        CharacterManager.SpawnMultiple("Hebrew", "",
         spot: "FirePillar",
         spotScenario: "ValleySouthEast",
         total: 16,
         randomOffsetRangeMax: 14);
         WeatherManager.FadeSky("DarkNight",0f);
         // Moses is left out, so among the leaders only he does not shiver at the start.
         CharacterManager.GestureStart(nicknames: new string[] 
         {
             "Hebrew",  "Aarao",  "Joshua",  "Miriam"
             },
         gesture: "Cold"
         );
        yield return Waiting(0.2f);
    }

    public override IEnumerator Staging()
    {
        // Entries come in speaker, Portuguese, English triples; keep that grouping when adding
        // lines.
        yield return DialogManager.SayingSequence(new string[]
        {
            "Miriam",  "Que frioooo!",  "Cooold!",  "Joshua",  "Como deserto pode ser tão frio a noite!!?",  "How the desert can be so freezing at night?",  "Moses",  "Um Pilar de fogo irá nos esquentar!",  "One Fire Pillar is going to help us!"
        });
        
        CharacterManager.GestureStart("Moses", gesture:"RaiseHand");
        yield return Waiting(2f);
        SoundManager.PlayAudio("Confirm");
        // Rotating 90 degrees about the x axis points the spot light straight down, and the upward
        // offset of 10 places it above the FirePillar spot, with a 120 degree cone at intensity
        // 20.
        SpotLightController.AddLight("FireLight", spot:"FirePillar", spotScenario:"ValleySouthEast",color:"orange",lightType:LightType.Spot,rotation:Vector3.right*90,intensity:20, angle:120, offset:Vector3.up*10);
        yield return CharacterManager.Actioning("action", "PushNearFire");
        yield return Waiting(1f);
        CharacterManager.GestureStop("Moses", gesture: "RaiseHand");

        CameraFollow.CamFollow(nickname: "Joshua");
        CharacterManager.GestureStop(gesture: "Cold", nicknames: new string[]{
            "Joshua","Aarao","Miriam","Moses"
        });
        
        yield return DialogManager.Saying("Joshua", "Ah ótimo!", "Good!");
        // Offsets pair by index with the names, so Joshua ends at (-4,2) and Moses at (-4,-5) from
        // FirePillar, close to the pillar.
        yield return MoveManager.MovingThem(
         nicknames: new string[] {"Joshua","Aarao","Miriam","Moses"},
         offset_arrayxz: new Vector2[]
         {
new Vector2(-4,2),
new Vector2(-1,-4),
new Vector2(-2,1),
new Vector2(-4,-5)
         },
         spot: "FirePillar",
         spotScenario: "ValleySouthEast"
         );
         
         // Only the Hebrews get the cyan self-illuminated shader, which marks who is still cold
         // while the task runs.
         CharacterManager.Customize(materials: new string[]{"Skin", "Cloth", "ClothBase", "ClothMiddleDetail"}, nicknameThem: "Hebrew",
         color: "cyan", shader: "Legacy Shaders/Self-Illumin/Diffuse");

        yield return DialogManager.SayingSequence(new string[]
        {
            "Joshua",  "Vamos povo! confiem no fogo!",  "Lets go people! Trust the fire!",  "Miriam",  "Estou com medo! fogo queima!","I am afraid of this fire!",  "Joshua",  "Só precisa chegar perto","Just get near them to warm up", "Moses" ,"Josué eles só precisam de um empurrãozinho ","Joshua they need a little help"});
        // oncompletecoroutine names the Helping coroutine, which runs once per pushed Hebrew.
        yield return CompleteMultipleTasksController.GameplayCompleteTaskNearObjects(nickname: "Joshua",charactersWithNickname: "Hebrew", labelbra: "Hebreu", labelusa: "Hebrew", iconId: "Push", oncompletecoroutine: "Helping", helpbra: "Empurre as pessoas para perto do fogo chegando perto delas e apertando o botão de ação.", helpusa: "Push people near the fire by getting near them and pressing the action button.");
        yield return DialogManager.Saying("Joshua", "Todos estão bem!", "All people is rested!");
        yield return Waiting(2f);
    }

    /// <summary>
    /// Handles one Hebrew per call, and every step selects that person anew with nearestTo Joshua,
    /// so it relies on the same Hebrew staying nearest after the push. Renaming this method means
    /// changing the Helping string in Staging as well.
    /// </summary>
    IEnumerator Helping()
    {
        yield return MoveManager.Looking(toNickname: "Joshua");
        CameraFollow.CamFollow(nickname: "Joshua");
        yield return DialogManager.Saying(bra: "Eu estou...Congelando", usa: "I am... freezing..", nearestTo: "Joshua");
        // The Cold gesture stops only after this push finishes, so the person stops shivering once
        // beside the fire.
        yield return MoveManager.Pushing(nickname:"Joshua", otherIsNearest: true, spot: "FirePillar", spotScenario:"ValleySouthEast");
        CharacterManager.GestureStop(gesture: "Cold", nearestTo: "Joshua");
        yield return DialogManager.Saying("Joshua", "Não passará mais frio", "No more cold");
        // Switching back to the plain diffuse shader takes away the cyan cold glow, so warmed
        // people stand out from the cold ones.
        CharacterManager.Customize(materials: new string[]{"Skin", "Cloth", "ClothBase", "ClothMiddleDetail"}, nearestTo: "Joshua", shader: "Legacy Shaders/Diffuse Fast");
        yield return MoveManager.Looking(nearestTo:"Joshua", toNickname: "Joshua");
        yield return DialogManager.Saying(bra: "Obrigado Josué!", usa: "Thank you Joshua!", nearestTo: "Joshua");
    }
}
