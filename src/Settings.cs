/*
 * Declares a serializable container whose public fields each hold one choice from a nested
 * enumeration, and defines those enumerations for building kinds, goods, quests, consent,
 * mini-games and their rewards. The class has no behaviour of its own; each field just stores a
 * value of its matching enum type, and BuildingCategories has no field using it. No field has an
 * initializer, so a new instance starts with every field at the enum member whose value is zero.
 */
using System;

[Serializable]
public class Settings
{

    /// <summary>
    /// Defaults to BuildingMaterialsStore rather than None, since None is not the first member of
    /// BuildingSupplyTypes.
    /// </summary>
    public BuildingSupplyTypes buildingSupplyType;
    public Goods good;
    public BuildingIndustry buildingIndustry;
    public BuildingResidency buildingresidency;
    public BuildingServices buildingservices;
    public BuildingLandmarks buildingLandmarks;
    public BuildingTypes buildingTypes;
    public Passports passports;
    public QuestCategory questCategory;
    public QuestType questType;
    public GDPRChoices gdprChoices;
    public MiniGame miniGames;
    public MiniGameReward miniGameReward;

    /// <summary>
    /// Members take values from 0 upward in declaration order, so None is 15 and MiniPig is 16.
    /// Inserting or moving a member renumbers every later one, and any stored number would then
    /// name a different member.
    /// </summary>
    public enum BuildingSupplyTypes
    {
        BuildingMaterialsStore,
        FoodSupplyStore,
        Plant,
        ElectronicsShop,
        LavishBoutique,
        HardwareStore,
        RoboticsFactory,
        DesignerOutlet,
        Refinery,
        Cosmodrome,
        EntertainmentStudio,
        JumboFactory,
        InterstellarGateway,
        Others,
        Airport,
        None,
        MiniPig
    }

    /// <summary>
    /// None is 0, so an unset good field reads as None. Appending after Record leaves the values of
    /// existing goods unchanged.
    /// </summary>
    public enum Goods
    {
        None,
        Metal,
        Produce,
        Mineral,
        Cereal,
        Skill,
        Concept,
        Fabric,
        Oil,
        Gold,
        Beverage,
        Pastry,
        Feast,
        VitalityDrink,
        ConsumerInterview,
        Tube,
        Lubricant,
        Wire,
        Concrete,
        Inspiration,
        Microcircuit,
        BioChip,
        SuperComputer,
        ComputerProgram,
        Battery,
        Jewels,
        DesignConcept,
        Cosmetics,
        Innovation,
        Decorations,
        MetalMixture,
        PowerTool,
        ConcreteBlock,
        HeavyMachinery,
        LaborPrize,
        SolarCell,
        HomeRobot,
        BionicAugment,
        Mechanism,
        IndustrialAutomation,
        Eveningwear,
        Casualwear,
        Executive,
        PublicFigure,
        Trademark,
        Biomass,
        SyntheticMaterial,
        Crane,
        Accelerator,
        Morale,
        AerospaceTechnology,
        SpaceStation,
        Cosmonaut,
        VirtualAssistant,
        ProtectionRobot,
        Personality,
        Film,
        Advertisement,
        TVProgram,
        CulturalImpact,
        Automobile,
        Freighter,
        Sailboat,
        LuxuryLiner,
        ProductionModernization,
        Antiparticles,
        IQExpander,
        CosmosExploration,
        Teleportation,
        Mech,
        Blueprint,
        Pallet,
        Supervisor,
        Truck,

        Briefcase,
        Contract,
        Conference,
        Cab,
        Jersey,
        Burger,
        Record
    }

    /// <summary>
    /// None is last here with value 18, so a default buildingIndustry field holds CoffeeShop, not
    /// None.
    /// </summary>
    public enum BuildingIndustry
    {
        CoffeeShop,
        Warehouse,
        ProgramsDeveloper,
        Bistro,
        Manufactory,
        SoftwareTester,
        ArtShowroom,
        MetalWorkshop,
        DataHub,
        DesignAtelier,
        Furnace,
        GroundbreakingDesign,
        RecruitmentAgency,
        SyntheticSubstanceStorage,
        AutomationCenter,
        ShoppingCenter,
        OilPlatform,
        RecyclingPlant,
        None

    }

    /// <summary>
    /// As in BuildingIndustry, None is 18 and a default buildingresidency field holds Hut.
    /// </summary>
    public enum BuildingResidency
    {
        Hut,
        Cottage,
        Bungalow,
        Townhouse,
        Ranch,
        Mansion,
        StudioApartment,
        Duplex,
        Condominium,
        LowRise,
        PodComplex,
        DeluxeApartment,
        Groundscrapper,
        Tower,
        Skyscraper,
        Motel,
        Hotel,
        GrandHotel,
        None
    }

    public enum BuildingServices
    {
        PoliceStation,
        FireDepartment,
        Hospital,
        None
    }

    /// <summary>
    /// This Airport is a separate member from BuildingSupplyTypes.Airport, with a different type
    /// and value (2 here, 14 there), so converting between them by number would not match.
    /// </summary>
    public enum BuildingLandmarks
    {
        CityHall,
        MuseumOfGreatAchievements,
        Airport,
        BusinessCenter,
        Stadium,
        AmusementPark,
        None
    }

    public enum BuildingTypes
    {
        Production,
        Industry,
        Residency,
        Services,
        Landmarks,
        None
    }

    public enum Passports
    {
        None,
        Passports
    }

    public enum QuestCategory
    {
        General,
        Branch1,
        Branch2,
        Branch3,
        Landmarks,
        None

    }

    public enum QuestType
    {
        None,
        Build,
        Initiative,
        Deliver,
        Have,
        Population,

    }

    /// <summary>
    /// NOT_SELECTED is 0, so gdprChoices starts unselected until YES or NO is assigned.
    /// </summary>
    public enum GDPRChoices
    {
        NOT_SELECTED,
        YES,
        NO,
    }

    /// <summary>
    /// There is no None member, so the miniGames field defaults to LuckyWheel.
    /// </summary>
    public enum MiniGame
    {
        LuckyWheel,
        DunkShot,
        TappyTower,
        Pinball
    }

    public enum MiniGameReward
    {
        NONE,
        MONEY,
        CRYSTAL,
        GOOD,
        PASSPORT,
        STAR,
        TIME
    }

    public enum BuildingCategories
    {
        production
    }
}
