/*
 * Translates UI strings at runtime. T looks up the string a caller passes in, and it returns the
 * Spanish entry when preferredLanguage is Spanish. For any other language, or when no entry
 * exists, it returns the input unchanged. The Spanish table is the only translation source. Its
 * keys are the same strings the UI would show in Catalan, so Catalan needs no table of its own.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public static class I18n
{
    /// <summary>
    /// Read on every T call, so changing it affects the next lookup without any reload. Until
    /// something assigns it, the field holds the enum's default value, and T translates only when
    /// it equals Spanish.
    /// </summary>
    public static SystemLanguage preferredLanguage;

    #region Spanish
    /// <summary>
    /// Keys must match a caller's string exactly, including typographic versus straight
    /// apostrophes, punctuation and trailing spaces; one error key ends in a space, so its caller
    /// must pass that space too. The collection initializer adds entries one by one, so a duplicate
    /// key would throw when the class is first touched. That would make every T call fail.
    /// Placeholders such as {0} are kept in both key and value.
    /// </summary>
    private static readonly IDictionary<string, string> spanishTranslations = new Dictionary<string, string>()
    {
        {"Usuari", "Usuario"},
        {"Connecta't", "Conéctate"},
        {"Menú Principal", "Menú Principal"},
        {"Crea una sala", "Crea una sala"},
        {"Uneix-te a una sala", "Únete a una sala"},
        {"Tria baralla", "Elige baraja"},
        {"Nom de la sala", "Nombre de la sala"},
        {"Contrasenya", "Contraseña"},
        {"Variant de joc", "Variante de juego"},
        {"Lliure", "Libre"},
        {"Obligada", "Obligada"},
        {"Objectiu de puntuació", "Objetivo de puntuación"},
        {"Crea la sala", "Crea la sala"},
        {"Sales disponibles", "Salas disponibles"},
        {"Jugadors en espera", "Jugadores en espera"},
        {"Variant", "Variante"},
        {"Puntuació", "Puntuación"},
        {"Punts", "Pts."},
        {"Jugadors", "Jugadores"},
        {"Esperant jugadors", "Esperando jugadores"},
        {"Carregant...", "Cargando..."},
        {"Opcions", "Opciones"},
        {"So", "Sonido"},
        {"Introdueix la clau", "Introduce la clave"},
        {"Acceptar", "Aceptar"},

        // Tutorials
        {"Escriu el teu nom d’usuari. Aquest nom és el que veuran els altres jugadors durant la partida i a les sales d’espera.", "Escribe tu nombre de usuario. Este nombre es el que verán otros jugadores durante la partida y en las salas de espera."},
        {"Connecta’t al servidor de ButiCat per a poder jugar partides en línia amb altres usuaris.", "Conéctate al servidor de ButiCat para poder jugar partidas en línea con otros usuarios."},
        {"Crea una sala d’espera perquè altres jugadors puguin entrar-hi i començar una partida. Les sales poden ser públiques, i qualsevol jugador hi pot entrar, o bé privades, per a poder gaudir d’un joc entre amics.", "Crea una sala de espera para que otros jugadores puedan entrar y empezar una partida. Las salas pueden ser públicas, donde cualquier jugador puede entrar, o bien privadas, para poder disfrutar de un juego entre amigos."},
        {"Accedeix a la sala disponible que desitgis per a poder unir-te al grup i començar una partida. Les condicions de joc les ha definit el creador de la sala.", "Accede a la sala disponible que desees para poder unirte al grupo y empezar una partida. Las condiciones de juego las ha definido el creador de la sala."},
        {"Aquest nom és el que veuran els jugadors a la llista de sales disponibles.", "Este es el nombre que verán los jugadores en el listado de salas disponibles."},
        {"De forma opcional, pots establir una contrasenya i facilitar-la als teus amics per a poder jugar una partida privada. Només podran accedir a la sala els usuaris que introdueixin aquesta clau de pas.", "De forma opcional, puedes establecer una contraseña y facilitársela a tus amigos para jugar una partida privada. Sólo podrán acceder en la sala los usuarios que introduzcan esta clave."},
        {"Escull la variant de joc amb la qual vols jugar. A la variant lliure no s'obliga a tirar la carta més baixa si no pots matar, mentre que l'obligada et força a tirar-la.", "Elige la variante con la que deseas jugar. En la variante libre, no se obliga a tirar la carta más baja si no puedes matar, mientras que en la obligada se fuerza a hacerlo."},
        {"Escull la puntuació a obtenir per a poder guanyar la partida.", "Elige la puntuación a obtener para poder ganar la partida"},
        {"Selecciona la baralla amb la que vols jugar la partida, espanyola o catalana. L'equivalència entre baralles és la següent: Bastos=Gralles Espases=Roses Oros=Barretines Copes=Porrons.", "Selecciona la baraja con la que quieres jugar la partida, española o catalana. La equivalencia entre las barajas es la siguiente: Bastos=Grallas Espadas=Rosas Oros=Barretinas Copas=Porrones."},

        // Errors
        {"Error de connexió. És possible que aquest nom d'usuari ja estigui en ús. Si us plau, tria'n un altre i torna-ho a intentar.", "Error de conexión. Es posible que este nombre de usuario ya esté en uso. Por favor, elige otro y vuélvelo a intentar."},
        {"No has pogut unir-te a la sala, és possible que aquesta estigui plena. Si us plau, tria'n una altra.", "No se ha podido unirse a la sala. Es posible que esté llena. Por favor, elige otra."},
        {"La clau introduïda és incorrecta. Torna-ho a provar o demana-la al creador de la sala. ", "La clave introducida es incorrecta. Vuélvelo a intentar o pídesela al creador de la sala."},

        // Missatges de joc
        {"La partida no pot continuar", "La partida no puede continuar"},
        {"{0} ha abandonat la sala", "{0} ha abandonado la sala"},
        {"{0} ha entrat a la sala", "{0} ha entrado en la sala"},
        {"Vols contrar?", "¿Quieres contrar?"},
        {"Vols recontrar?", "¿Quieres recontrar"},
        {"Vols fer Sant Vicenç?", "¿Haces Sant Vicenç?"},
        {"Tria el teu company", "Elige a tu compañero"},
        {"Tria el pal de triomf", "Elige el palo de triunfo"},
        {"És el torn de {0}", "Es el turno de {0}"},
        {"És el teu torn", "Es tu turno"},
        {"Última basa", "Última baza"},
        {"Has guanyat!", "¡Has ganado!"},
        {"Has perdut", "Has perdido"},
        {"El teu equip", "Tu equipo"},
        {"Equip rival", "Equipo rival"},
        {"Esperant jugadors...", "Esperando jugadores..."},
        {"Vosaltres", "Vosotros"},
        {"Ells", "Ellos"},
        {"{0} guanya la basa", "{0} gana la baza"},
        {"El pal del triomf és {0}", "El palo de triunfo es {0}"},
        {"Botifarra", "Butifarra"},
        {"Bastos", "Bastos"},
        {"Copes", "Copas"},
        {"Oros", "Oros"},
        {"Espases", "Espadas"},
        {"Vols sortir de la sala?", "¿Quieres abandonar la sala?"},
        {"Tornar", "Volver"},
        {"Gralles", "Grallas"},
        {"Roses", "Rosas"},
        {"Barretines", "Barretinas"},
        {"Porrons", "Porrones"},
        {"Company", "Compañero"},
        {"Rival dret", "Rival derecho"},
        {"Rival esquerre", "Rival izquierdo"},
        {"{0} ha contrat", "{0} ha contrado"},
        {"{0} ha recontrat", "{0} ha recontrado"},
        {"{0} ha fet Sant Vicenç", "{0} he hecho San Vicenç"},
        {"{0} escull el pal del triomf", "{0} elige el palo de triunfo"},
        {"Atenció", "Atención"},
        {"Ho sentim", "Lo sentimos"},
        {"Segur que vols sortir de la sala? La partida s'acabarà", "¿Seguro que quieres salir de la sala? La partida se terminará"},
        {"{0} ha marxat de la sala. La partida no pot continuar", "{0} ha salido de la sala. La partida no puede continuar"},
        {"{0} ha delegat", "{0} ha delegado"},
        {"Comença la partida", "Empieza la partida"},
        {"Esperant contra", "Esperando contra"},
        {"Esperant recontra", "Esperando recontra"},
        {"Esperant Sant Vicenç", "Esperando Sant Vicenç"},

        // Chat
        {"Xat", "Chat"},

        // Espera reconnexio
        {"Espera un moment", "Espera un momento"},
        {"S'ha perdut la connexió amb {0}. Intentant reconnectar...", "Se ha perdido la conexión con {0}. Intentando reconectar..."},
        {"S'ha perdut la connexió. Intentant reconnectar...", "Se ha perdido la conexión. Intentando reconectar..."},

        // Panell Sala d'espera
        {"Jugadors a la sala: {0}", "Jugadores en la sala: {0}"},
        {"La partida començarà en {0}", "La partida empezará en {0}"},
        {"La partida començarà en breu", "La partida empezará en breve"},
    };
    #endregion

    /// <summary>
    /// Formatting must be applied to the returned text, not before the call. For example, T("{0}
    /// guanya la basa") in Spanish gives "{0} gana la baza", which is then filled in. If the name
    /// were inserted first, the key would not be found and the Catalan text would come back
    /// untranslated.
    /// </summary>
    public static string T(string text)
    {
        try
        {
            // The dictionary indexer throws for a missing key rather than returning null, which is
            // why the lookup sits inside the try.
            if (preferredLanguage == SystemLanguage.Spanish)
                return spanishTranslations[text];
            else
                return text;
        }
        catch (Exception)
        {
            // Any failure falls back to the input: a missing key returns the Catalan text, and a
            // null argument makes the indexer throw, so null is returned.
            return text;
        }
    }
}
