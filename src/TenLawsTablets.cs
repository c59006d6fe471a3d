/*
 * Tablets book that writes ten localized laws into Text children, with laws 1 to 5 under Part1 and
 * laws 6 to 10 under Part2. Each law passes its paired bra and usa strings to
 * LocalizationManager.Get.
 */
using UnityEngine;
using UnityEngine.UI;


public class TenLawsTablets : CatalogBook {

    /// <summary>
    /// A new array is built on every access. Both arrays must keep the same ten-entry order,
    /// because entries are paired by index.
    /// </summary>
    public static string[] braLaws {
        get {
            return new string[10] {
                "Não terá outros deuses",
            "Não farás imagem de escultura",
            "Não tomarás o nome de Deus em vão",
            "Descanse um dia da semana para agradecer a Deus",
            "Honra a teu pai e tua mãe",
            "Não matarás",
            "Não adulterarás",
            "Não furtarás",
            "Não levantará falso testemunho",
            "Não cobiçarás do outro"
            };
        }
    }
    public static string[] usaLaws {
        get {
            return new string[10] {
                "No other gods besides God",
            "No other idols, worship only God",
            "Always treat God's name with respect",
            "Have day to rest and thank God every week",
            "Obey your parents",
            "Do not hurt other with words and actions",
            "Keep your promises to others and God",
            "Do not steal from others",
            "Always tell the truth",
            "Do not be jealous or envious of others"
            };
        }
    }

    void Start() {
        Transform leftPart = transform.Find("Part1");
        // Without Part1, nothing is written.
        if (leftPart == null)
            return;

        for (int i = 0; i < 5; i++) {
            // Child indices run from 1 to 5, as passed to GetComponentChild.
            leftPart.GetComponentChild<Text>(i + 1).text = LocalizationManager.Get<string>(braLaws[i], usaLaws[i]);
        }
        Transform rightPart = transform.Find("Part2");
        for (int i = 5; i < 10; i++) {
            // Law index 5 writes to child index 1 of Part2, and law index 9 writes to child index
            // 5.
            rightPart.GetComponentChild<Text>(i + 1 - 5).text = LocalizationManager.Get<string>(braLaws[i], usaLaws[i]);
        }
    }
}
