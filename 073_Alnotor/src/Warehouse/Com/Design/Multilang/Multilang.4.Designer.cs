namespace Alnotor.Warehouse.Com.Design.Multilang {
    public partial class MultiLang {
        
        public static string _BLIKXw_304 {
            get {
                return ResourceManager.GetString("_BLIKXw-304", resourceCulture);
            }
        }
        
        public static string _BLIKXw_305 {
            get {
                return ResourceManager.GetString("_BLIKXw-305", resourceCulture);
            }
        }
        
        public static string _BLIKXw_306 {
            get {
                return ResourceManager.GetString("_BLIKXw-306", resourceCulture);
            }
        }
        
        public static string _BLIKXw_307 {
            get {
                return ResourceManager.GetString("_BLIKXw-307", resourceCulture);
            }
        }
        
        public static string _BLIKXw_308 {
            get {
                return ResourceManager.GetString("_BLIKXw-308", resourceCulture);
            }
        }
        
        public static string _BLIKXw_309 {
            get {
                return ResourceManager.GetString("_BLIKXw-309", resourceCulture);
            }
        }
        
        public static string _BLIKXw_31 {
            get {
                return ResourceManager.GetString("_BLIKXw-31", resourceCulture);
            }
        }
        
        public static string _BLIKXw_310 {
            get {
                return ResourceManager.GetString("_BLIKXw-310", resourceCulture);
            }
        }
        
        public static string _BLIKXw_311 {
            get {
                return ResourceManager.GetString("_BLIKXw-311", resourceCulture);
            }
        }
        
        public static string _BLIKXw_312 {
            get {
                return ResourceManager.GetString("_BLIKXw-312", resourceCulture);
            }
        }
        
        public static string _BLIKXw_313 {
            get {
                return ResourceManager.GetString("_BLIKXw-313", resourceCulture);
            }
        }
        
        public static string _BLIKXw_314 {
            get {
                return ResourceManager.GetString("_BLIKXw-314", resourceCulture);
            }
        }
        
        public static string _BLIKXw_315 {
            get {
                return ResourceManager.GetString("_BLIKXw-315", resourceCulture);
            }
        }
        
        public static string _BLIKXw_316 {
            get {
                return ResourceManager.GetString("_BLIKXw-316", resourceCulture);
            }
        }
        
        public static string _BLIKXw_317 {
            get {
                return ResourceManager.GetString("_BLIKXw-317", resourceCulture);
            }
        }
        
        public static string _BLIKXw_318 {
            get {
                return ResourceManager.GetString("_BLIKXw-318", resourceCulture);
            }
        }
        
        public static string _BLIKXw_319 {
            get {
                return ResourceManager.GetString("_BLIKXw-319", resourceCulture);
            }
        }
        
        public static string _BLIKXw_32 {
            get {
                return ResourceManager.GetString("_BLIKXw-32", resourceCulture);
            }
        }
        
        public static string _BLIKXw_320 {
            get {
                return ResourceManager.GetString("_BLIKXw-320", resourceCulture);
            }
        }
        
        public static string _BLIKXw_321 {
            get {
                return ResourceManager.GetString("_BLIKXw-321", resourceCulture);
            }
        }
        
        public static string _BLIKXw_322 {
            get {
                return ResourceManager.GetString("_BLIKXw-322", resourceCulture);
            }
        }
        
        public static string _BLIKXw_323 {
            get {
                return ResourceManager.GetString("_BLIKXw-323", resourceCulture);
            }
        }
        
        public static string _BLIKXw_324 {
            get {
                return ResourceManager.GetString("_BLIKXw-324", resourceCulture);
            }
        }
        
        public static string _BLIKXw_325 {
            get {
                return ResourceManager.GetString("_BLIKXw-325", resourceCulture);
            }
        }
        
        public static string _BLIKXw_326 {
            get {
                return ResourceManager.GetString("_BLIKXw-326", resourceCulture);
            }
        }
        
        public static string _BLIKXw_327 {
            get {
                return ResourceManager.GetString("_BLIKXw-327", resourceCulture);
            }
        }
        
        public static string _BLIKXw_328 {
            get {
                return ResourceManager.GetString("_BLIKXw-328", resourceCulture);
            }
        }
        
        public static string _BLIKXw_329 {
            get {
                return ResourceManager.GetString("_BLIKXw-329", resourceCulture);
            }
        }
        
        public static string _BLIKXw_33 {
            get {
                return ResourceManager.GetString("_BLIKXw-33", resourceCulture);
            }
        }
        
        public static string _BLIKXw_330 {
            get {
                return ResourceManager.GetString("_BLIKXw-330", resourceCulture);
            }
        }
        
        public static string _BLIKXw_331 {
            get {
                return ResourceManager.GetString("_BLIKXw-331", resourceCulture);
            }
        }
        
        public static string _BLIKXw_332 {
            get {
                return ResourceManager.GetString("_BLIKXw-332", resourceCulture);
            }
        }
        
        public static string _BLIKXw_333 {
            get {
                return ResourceManager.GetString("_BLIKXw-333", resourceCulture);
            }
        }
        
        public static string _BLIKXw_334 {
            get {
                return ResourceManager.GetString("_BLIKXw-334", resourceCulture);
            }
        }
        
        public static string _BLIKXw_335 {
            get {
                return ResourceManager.GetString("_BLIKXw-335", resourceCulture);
            }
        }
        
        public static string _BLIKXw_336 {
            get {
                return ResourceManager.GetString("_BLIKXw-336", resourceCulture);
            }
        }
        
        public static string _BLIKXw_337 {
            get {
                return ResourceManager.GetString("_BLIKXw-337", resourceCulture);
            }
        }
        
        public static string _BLIKXw_338 {
            get {
                return ResourceManager.GetString("_BLIKXw-338", resourceCulture);
            }
        }
        
        public static string _BLIKXw_339 {
            get {
                return ResourceManager.GetString("_BLIKXw-339", resourceCulture);
            }
        }
        
        public static string _BLIKXw_34 {
            get {
                return ResourceManager.GetString("_BLIKXw-34", resourceCulture);
            }
        }
        
        public static string _BLIKXw_340 {
            get {
                return ResourceManager.GetString("_BLIKXw-340", resourceCulture);
            }
        }
        
        public static string _BLIKXw_341 {
            get {
                return ResourceManager.GetString("_BLIKXw-341", resourceCulture);
            }
        }
        
        public static string _BLIKXw_342 {
            get {
                return ResourceManager.GetString("_BLIKXw-342", resourceCulture);
            }
        }
        
        public static string _BLIKXw_343 {
            get {
                return ResourceManager.GetString("_BLIKXw-343", resourceCulture);
            }
        }
        
        public static string _BLIKXw_344 {
            get {
                return ResourceManager.GetString("_BLIKXw-344", resourceCulture);
            }
        }
        
        public static string _BLIKXw_345 {
            get {
                return ResourceManager.GetString("_BLIKXw-345", resourceCulture);
            }
        }
        
        public static string _BLIKXw_346 {
            get {
                return ResourceManager.GetString("_BLIKXw-346", resourceCulture);
            }
        }
        
        public static string _BLIKXw_347 {
            get {
                return ResourceManager.GetString("_BLIKXw-347", resourceCulture);
            }
        }
        
        public static string _BLIKXw_348 {
            get {
                return ResourceManager.GetString("_BLIKXw-348", resourceCulture);
            }
        }
        
        public static string _BLIKXw_349 {
            get {
                return ResourceManager.GetString("_BLIKXw-349", resourceCulture);
            }
        }
        
        public static string _BLIKXw_35 {
            get {
                return ResourceManager.GetString("_BLIKXw-35", resourceCulture);
            }
        }
        
        public static string _BLIKXw_350 {
            get {
                return ResourceManager.GetString("_BLIKXw-350", resourceCulture);
            }
        }
        
        public static string _BLIKXw_351 {
            get {
                return ResourceManager.GetString("_BLIKXw-351", resourceCulture);
            }
        }
        
        public static string _BLIKXw_352 {
            get {
                return ResourceManager.GetString("_BLIKXw-352", resourceCulture);
            }
        }
        
        public static string _BLIKXw_353 {
            get {
                return ResourceManager.GetString("_BLIKXw-353", resourceCulture);
            }
        }
        
        public static string _BLIKXw_354 {
            get {
                return ResourceManager.GetString("_BLIKXw-354", resourceCulture);
            }
        }
        
        public static string _BLIKXw_355 {
            get {
                return ResourceManager.GetString("_BLIKXw-355", resourceCulture);
            }
        }
        
        public static string _BLIKXw_356 {
            get {
                return ResourceManager.GetString("_BLIKXw-356", resourceCulture);
            }
        }
        
        public static string _BLIKXw_357 {
            get {
                return ResourceManager.GetString("_BLIKXw-357", resourceCulture);
            }
        }
        
        public static string _BLIKXw_358 {
            get {
                return ResourceManager.GetString("_BLIKXw-358", resourceCulture);
            }
        }
        
        public static string _BLIKXw_359 {
            get {
                return ResourceManager.GetString("_BLIKXw-359", resourceCulture);
            }
        }
        
        public static string _BLIKXw_36 {
            get {
                return ResourceManager.GetString("_BLIKXw-36", resourceCulture);
            }
        }
        
        public static string _BLIKXw_360 {
            get {
                return ResourceManager.GetString("_BLIKXw-360", resourceCulture);
            }
        }
        
        public static string _BLIKXw_361 {
            get {
                return ResourceManager.GetString("_BLIKXw-361", resourceCulture);
            }
        }
        
        public static string _BLIKXw_362 {
            get {
                return ResourceManager.GetString("_BLIKXw-362", resourceCulture);
            }
        }
        
        public static string _BLIKXw_363 {
            get {
                return ResourceManager.GetString("_BLIKXw-363", resourceCulture);
            }
        }
        
        public static string _BLIKXw_364 {
            get {
                return ResourceManager.GetString("_BLIKXw-364", resourceCulture);
            }
        }
        
        public static string _BLIKXw_365 {
            get {
                return ResourceManager.GetString("_BLIKXw-365", resourceCulture);
            }
        }
        
        public static string _BLIKXw_366 {
            get {
                return ResourceManager.GetString("_BLIKXw-366", resourceCulture);
            }
        }
        
        public static string _BLIKXw_367 {
            get {
                return ResourceManager.GetString("_BLIKXw-367", resourceCulture);
            }
        }
        
        public static string _BLIKXw_368 {
            get {
                return ResourceManager.GetString("_BLIKXw-368", resourceCulture);
            }
        }
        
        public static string _BLIKXw_369 {
            get {
                return ResourceManager.GetString("_BLIKXw-369", resourceCulture);
            }
        }
        
        public static string _BLIKXw_37 {
            get {
                return ResourceManager.GetString("_BLIKXw-37", resourceCulture);
            }
        }
        
        public static string _BLIKXw_370 {
            get {
                return ResourceManager.GetString("_BLIKXw-370", resourceCulture);
            }
        }
        
        public static string _BLIKXw_371 {
            get {
                return ResourceManager.GetString("_BLIKXw-371", resourceCulture);
            }
        }
        
        public static string _BLIKXw_372 {
            get {
                return ResourceManager.GetString("_BLIKXw-372", resourceCulture);
            }
        }
        
        public static string _BLIKXw_373 {
            get {
                return ResourceManager.GetString("_BLIKXw-373", resourceCulture);
            }
        }
        
        public static string _BLIKXw_374 {
            get {
                return ResourceManager.GetString("_BLIKXw-374", resourceCulture);
            }
        }
        
        public static string _BLIKXw_375 {
            get {
                return ResourceManager.GetString("_BLIKXw-375", resourceCulture);
            }
        }
        
        public static string _BLIKXw_376 {
            get {
                return ResourceManager.GetString("_BLIKXw-376", resourceCulture);
            }
        }
        
        public static string _BLIKXw_377 {
            get {
                return ResourceManager.GetString("_BLIKXw-377", resourceCulture);
            }
        }
        
        public static string _BLIKXw_378 {
            get {
                return ResourceManager.GetString("_BLIKXw-378", resourceCulture);
            }
        }
        
        public static string _BLIKXw_379 {
            get {
                return ResourceManager.GetString("_BLIKXw-379", resourceCulture);
            }
        }
        
        public static string _BLIKXw_38 {
            get {
                return ResourceManager.GetString("_BLIKXw-38", resourceCulture);
            }
        }
        
        public static string _BLIKXw_380 {
            get {
                return ResourceManager.GetString("_BLIKXw-380", resourceCulture);
            }
        }
        
        public static string _BLIKXw_381 {
            get {
                return ResourceManager.GetString("_BLIKXw-381", resourceCulture);
            }
        }
        
        public static string _BLIKXw_382 {
            get {
                return ResourceManager.GetString("_BLIKXw-382", resourceCulture);
            }
        }
        
        public static string _BLIKXw_383 {
            get {
                return ResourceManager.GetString("_BLIKXw-383", resourceCulture);
            }
        }
        
        public static string _BLIKXw_384 {
            get {
                return ResourceManager.GetString("_BLIKXw-384", resourceCulture);
            }
        }
        
        public static string _BLIKXw_385 {
            get {
                return ResourceManager.GetString("_BLIKXw-385", resourceCulture);
            }
        }
        
        public static string _BLIKXw_386 {
            get {
                return ResourceManager.GetString("_BLIKXw-386", resourceCulture);
            }
        }
        
        public static string _BLIKXw_387 {
            get {
                return ResourceManager.GetString("_BLIKXw-387", resourceCulture);
            }
        }
        
        public static string _BLIKXw_388 {
            get {
                return ResourceManager.GetString("_BLIKXw-388", resourceCulture);
            }
        }
        
        public static string _BLIKXw_389 {
            get {
                return ResourceManager.GetString("_BLIKXw-389", resourceCulture);
            }
        }
        
        public static string _BLIKXw_39 {
            get {
                return ResourceManager.GetString("_BLIKXw-39", resourceCulture);
            }
        }
        
        public static string _BLIKXw_390 {
            get {
                return ResourceManager.GetString("_BLIKXw-390", resourceCulture);
            }
        }
        
        public static string _BLIKXw_391 {
            get {
                return ResourceManager.GetString("_BLIKXw-391", resourceCulture);
            }
        }
        
        public static string _BLIKXw_392 {
            get {
                return ResourceManager.GetString("_BLIKXw-392", resourceCulture);
            }
        }
        
        public static string _BLIKXw_393 {
            get {
                return ResourceManager.GetString("_BLIKXw-393", resourceCulture);
            }
        }
        
        public static string _BLIKXw_394 {
            get {
                return ResourceManager.GetString("_BLIKXw-394", resourceCulture);
            }
        }
        
        public static string _BLIKXw_395 {
            get {
                return ResourceManager.GetString("_BLIKXw-395", resourceCulture);
            }
        }
        
        public static string _BLIKXw_396 {
            get {
                return ResourceManager.GetString("_BLIKXw-396", resourceCulture);
            }
        }
        
        public static string _BLIKXw_397 {
            get {
                return ResourceManager.GetString("_BLIKXw-397", resourceCulture);
            }
        }
        
        public static string _BLIKXw_398 {
            get {
                return ResourceManager.GetString("_BLIKXw-398", resourceCulture);
            }
        }
        
        public static string _BLIKXw_399 {
            get {
                return ResourceManager.GetString("_BLIKXw-399", resourceCulture);
            }
        }
        
        public static string _BLIKXw_4 {
            get {
                return ResourceManager.GetString("_BLIKXw-4", resourceCulture);
            }
        }
        
        public static string _BLIKXw_40 {
            get {
                return ResourceManager.GetString("_BLIKXw-40", resourceCulture);
            }
        }
        
        public static string _BLIKXw_400 {
            get {
                return ResourceManager.GetString("_BLIKXw-400", resourceCulture);
            }
        }
        
        public static string _BLIKXw_401 {
            get {
                return ResourceManager.GetString("_BLIKXw-401", resourceCulture);
            }
        }
        
        public static string _BLIKXw_402 {
            get {
                return ResourceManager.GetString("_BLIKXw-402", resourceCulture);
            }
        }
        
        public static string _BLIKXw_403 {
            get {
                return ResourceManager.GetString("_BLIKXw-403", resourceCulture);
            }
        }
        
        public static string _BLIKXw_404 {
            get {
                return ResourceManager.GetString("_BLIKXw-404", resourceCulture);
            }
        }
        
        public static string _BLIKXw_405 {
            get {
                return ResourceManager.GetString("_BLIKXw-405", resourceCulture);
            }
        }
        
        public static string _BLIKXw_406 {
            get {
                return ResourceManager.GetString("_BLIKXw-406", resourceCulture);
            }
        }
        
        public static string _BLIKXw_407 {
            get {
                return ResourceManager.GetString("_BLIKXw-407", resourceCulture);
            }
        }
        
        public static string _BLIKXw_408 {
            get {
                return ResourceManager.GetString("_BLIKXw-408", resourceCulture);
            }
        }
        
        public static string _BLIKXw_409 {
            get {
                return ResourceManager.GetString("_BLIKXw-409", resourceCulture);
            }
        }
        
        public static string _BLIKXw_41 {
            get {
                return ResourceManager.GetString("_BLIKXw-41", resourceCulture);
            }
        }
        
        public static string _BLIKXw_410 {
            get {
                return ResourceManager.GetString("_BLIKXw-410", resourceCulture);
            }
        }
        
        public static string _BLIKXw_411 {
            get {
                return ResourceManager.GetString("_BLIKXw-411", resourceCulture);
            }
        }
        
        public static string _BLIKXw_412 {
            get {
                return ResourceManager.GetString("_BLIKXw-412", resourceCulture);
            }
        }
        
        public static string _BLIKXw_413 {
            get {
                return ResourceManager.GetString("_BLIKXw-413", resourceCulture);
            }
        }
        
        public static string _BLIKXw_414 {
            get {
                return ResourceManager.GetString("_BLIKXw-414", resourceCulture);
            }
        }
        
        public static string _BLIKXw_415 {
            get {
                return ResourceManager.GetString("_BLIKXw-415", resourceCulture);
            }
        }
        
        public static string _BLIKXw_416 {
            get {
                return ResourceManager.GetString("_BLIKXw-416", resourceCulture);
            }
        }
        
        public static string _BLIKXw_417 {
            get {
                return ResourceManager.GetString("_BLIKXw-417", resourceCulture);
            }
        }
        
        public static string _BLIKXw_418 {
            get {
                return ResourceManager.GetString("_BLIKXw-418", resourceCulture);
            }
        }
        
        public static string _BLIKXw_419 {
            get {
                return ResourceManager.GetString("_BLIKXw-419", resourceCulture);
            }
        }
        
        public static string _BLIKXw_42 {
            get {
                return ResourceManager.GetString("_BLIKXw-42", resourceCulture);
            }
        }
        
        public static string _BLIKXw_420 {
            get {
                return ResourceManager.GetString("_BLIKXw-420", resourceCulture);
            }
        }
        
        public static string _BLIKXw_421 {
            get {
                return ResourceManager.GetString("_BLIKXw-421", resourceCulture);
            }
        }
        
        public static string _BLIKXw_422 {
            get {
                return ResourceManager.GetString("_BLIKXw-422", resourceCulture);
            }
        }
        
        public static string _BLIKXw_423 {
            get {
                return ResourceManager.GetString("_BLIKXw-423", resourceCulture);
            }
        }
        
        public static string _BLIKXw_424 {
            get {
                return ResourceManager.GetString("_BLIKXw-424", resourceCulture);
            }
        }
        
        public static string _BLIKXw_425 {
            get {
                return ResourceManager.GetString("_BLIKXw-425", resourceCulture);
            }
        }
        
        public static string _BLIKXw_426 {
            get {
                return ResourceManager.GetString("_BLIKXw-426", resourceCulture);
            }
        }
        
        public static string _BLIKXw_427 {
            get {
                return ResourceManager.GetString("_BLIKXw-427", resourceCulture);
            }
        }
        
        public static string _BLIKXw_428 {
            get {
                return ResourceManager.GetString("_BLIKXw-428", resourceCulture);
            }
        }
        
        public static string _BLIKXw_429 {
            get {
                return ResourceManager.GetString("_BLIKXw-429", resourceCulture);
            }
        }
        
        public static string _BLIKXw_43 {
            get {
                return ResourceManager.GetString("_BLIKXw-43", resourceCulture);
            }
        }
        
        public static string _BLIKXw_430 {
            get {
                return ResourceManager.GetString("_BLIKXw-430", resourceCulture);
            }
        }
        
        public static string _BLIKXw_431 {
            get {
                return ResourceManager.GetString("_BLIKXw-431", resourceCulture);
            }
        }
        
        public static string _BLIKXw_432 {
            get {
                return ResourceManager.GetString("_BLIKXw-432", resourceCulture);
            }
        }
        
        public static string _BLIKXw_433 {
            get {
                return ResourceManager.GetString("_BLIKXw-433", resourceCulture);
            }
        }
        
        public static string _BLIKXw_434 {
            get {
                return ResourceManager.GetString("_BLIKXw-434", resourceCulture);
            }
        }
        
        public static string _BLIKXw_435 {
            get {
                return ResourceManager.GetString("_BLIKXw-435", resourceCulture);
            }
        }
        
        public static string _BLIKXw_436 {
            get {
                return ResourceManager.GetString("_BLIKXw-436", resourceCulture);
            }
        }
        
        public static string _BLIKXw_437 {
            get {
                return ResourceManager.GetString("_BLIKXw-437", resourceCulture);
            }
        }
        
        public static string _BLIKXw_438 {
            get {
                return ResourceManager.GetString("_BLIKXw-438", resourceCulture);
            }
        }
        
        public static string _BLIKXw_439 {
            get {
                return ResourceManager.GetString("_BLIKXw-439", resourceCulture);
            }
        }
        
        public static string _BLIKXw_44 {
            get {
                return ResourceManager.GetString("_BLIKXw-44", resourceCulture);
            }
        }
        
        public static string _BLIKXw_440 {
            get {
                return ResourceManager.GetString("_BLIKXw-440", resourceCulture);
            }
        }
        
        public static string _BLIKXw_441 {
            get {
                return ResourceManager.GetString("_BLIKXw-441", resourceCulture);
            }
        }
        
        public static string _BLIKXw_442 {
            get {
                return ResourceManager.GetString("_BLIKXw-442", resourceCulture);
            }
        }
        
        public static string _BLIKXw_443 {
            get {
                return ResourceManager.GetString("_BLIKXw-443", resourceCulture);
            }
        }
        
        public static string _BLIKXw_444 {
            get {
                return ResourceManager.GetString("_BLIKXw-444", resourceCulture);
            }
        }
        
        public static string _BLIKXw_445 {
            get {
                return ResourceManager.GetString("_BLIKXw-445", resourceCulture);
            }
        }
        
        public static string _BLIKXw_446 {
            get {
                return ResourceManager.GetString("_BLIKXw-446", resourceCulture);
            }
        }
        
        public static string _BLIKXw_447 {
            get {
                return ResourceManager.GetString("_BLIKXw-447", resourceCulture);
            }
        }
        
        public static string _BLIKXw_448 {
            get {
                return ResourceManager.GetString("_BLIKXw-448", resourceCulture);
            }
        }
        
        public static string _BLIKXw_449 {
            get {
                return ResourceManager.GetString("_BLIKXw-449", resourceCulture);
            }
        }
        
        public static string _BLIKXw_45 {
            get {
                return ResourceManager.GetString("_BLIKXw-45", resourceCulture);
            }
        }
        
        public static string _BLIKXw_450 {
            get {
                return ResourceManager.GetString("_BLIKXw-450", resourceCulture);
            }
        }
        
        public static string _BLIKXw_451 {
            get {
                return ResourceManager.GetString("_BLIKXw-451", resourceCulture);
            }
        }
        
        public static string _BLIKXw_452 {
            get {
                return ResourceManager.GetString("_BLIKXw-452", resourceCulture);
            }
        }
        
        public static string _BLIKXw_453 {
            get {
                return ResourceManager.GetString("_BLIKXw-453", resourceCulture);
            }
        }
        
        public static string _BLIKXw_454 {
            get {
                return ResourceManager.GetString("_BLIKXw-454", resourceCulture);
            }
        }
        
        public static string _BLIKXw_455 {
            get {
                return ResourceManager.GetString("_BLIKXw-455", resourceCulture);
            }
        }
        
        public static string _BLIKXw_456 {
            get {
                return ResourceManager.GetString("_BLIKXw-456", resourceCulture);
            }
        }
        
        public static string _BLIKXw_457 {
            get {
                return ResourceManager.GetString("_BLIKXw-457", resourceCulture);
            }
        }
        
        public static string _BLIKXw_458 {
            get {
                return ResourceManager.GetString("_BLIKXw-458", resourceCulture);
            }
        }
        
        public static string _BLIKXw_459 {
            get {
                return ResourceManager.GetString("_BLIKXw-459", resourceCulture);
            }
        }
        
        public static string _BLIKXw_46 {
            get {
                return ResourceManager.GetString("_BLIKXw-46", resourceCulture);
            }
        }
        
        public static string _BLIKXw_460 {
            get {
                return ResourceManager.GetString("_BLIKXw-460", resourceCulture);
            }
        }
        
        public static string _BLIKXw_461 {
            get {
                return ResourceManager.GetString("_BLIKXw-461", resourceCulture);
            }
        }
        
        public static string _BLIKXw_462 {
            get {
                return ResourceManager.GetString("_BLIKXw-462", resourceCulture);
            }
        }
        
        public static string _BLIKXw_463 {
            get {
                return ResourceManager.GetString("_BLIKXw-463", resourceCulture);
            }
        }
        
        public static string _BLIKXw_464 {
            get {
                return ResourceManager.GetString("_BLIKXw-464", resourceCulture);
            }
        }
        
        public static string _BLIKXw_465 {
            get {
                return ResourceManager.GetString("_BLIKXw-465", resourceCulture);
            }
        }
        
        public static string _BLIKXw_466 {
            get {
                return ResourceManager.GetString("_BLIKXw-466", resourceCulture);
            }
        }
        
        public static string _BLIKXw_467 {
            get {
                return ResourceManager.GetString("_BLIKXw-467", resourceCulture);
            }
        }
        
        public static string _BLIKXw_468 {
            get {
                return ResourceManager.GetString("_BLIKXw-468", resourceCulture);
            }
        }
        
        public static string _BLIKXw_469 {
            get {
                return ResourceManager.GetString("_BLIKXw-469", resourceCulture);
            }
        }
        
        public static string _BLIKXw_47 {
            get {
                return ResourceManager.GetString("_BLIKXw-47", resourceCulture);
            }
        }
        
        public static string _BLIKXw_470 {
            get {
                return ResourceManager.GetString("_BLIKXw-470", resourceCulture);
            }
        }
        
        public static string _BLIKXw_471 {
            get {
                return ResourceManager.GetString("_BLIKXw-471", resourceCulture);
            }
        }
        
        public static string _BLIKXw_472 {
            get {
                return ResourceManager.GetString("_BLIKXw-472", resourceCulture);
            }
        }
        
        public static string _BLIKXw_473 {
            get {
                return ResourceManager.GetString("_BLIKXw-473", resourceCulture);
            }
        }
        
        public static string _BLIKXw_474 {
            get {
                return ResourceManager.GetString("_BLIKXw-474", resourceCulture);
            }
        }
        
        public static string _BLIKXw_475 {
            get {
                return ResourceManager.GetString("_BLIKXw-475", resourceCulture);
            }
        }
        
        public static string _BLIKXw_476 {
            get {
                return ResourceManager.GetString("_BLIKXw-476", resourceCulture);
            }
        }
        
        public static string _BLIKXw_477 {
            get {
                return ResourceManager.GetString("_BLIKXw-477", resourceCulture);
            }
        }
        
        public static string _BLIKXw_478 {
            get {
                return ResourceManager.GetString("_BLIKXw-478", resourceCulture);
            }
        }
        
        public static string _BLIKXw_479 {
            get {
                return ResourceManager.GetString("_BLIKXw-479", resourceCulture);
            }
        }
        
        public static string _BLIKXw_48 {
            get {
                return ResourceManager.GetString("_BLIKXw-48", resourceCulture);
            }
        }
        
        public static string _BLIKXw_480 {
            get {
                return ResourceManager.GetString("_BLIKXw-480", resourceCulture);
            }
        }
        
        public static string _BLIKXw_481 {
            get {
                return ResourceManager.GetString("_BLIKXw-481", resourceCulture);
            }
        }
        
        public static string _BLIKXw_482 {
            get {
                return ResourceManager.GetString("_BLIKXw-482", resourceCulture);
            }
        }
        
        public static string _BLIKXw_483 {
            get {
                return ResourceManager.GetString("_BLIKXw-483", resourceCulture);
            }
        }
        
        public static string _BLIKXw_484 {
            get {
                return ResourceManager.GetString("_BLIKXw-484", resourceCulture);
            }
        }
        
        public static string _BLIKXw_485 {
            get {
                return ResourceManager.GetString("_BLIKXw-485", resourceCulture);
            }
        }
        
        public static string _BLIKXw_486 {
            get {
                return ResourceManager.GetString("_BLIKXw-486", resourceCulture);
            }
        }
        
        public static string _BLIKXw_487 {
            get {
                return ResourceManager.GetString("_BLIKXw-487", resourceCulture);
            }
        }
        
        public static string _BLIKXw_488 {
            get {
                return ResourceManager.GetString("_BLIKXw-488", resourceCulture);
            }
        }
        
        public static string _BLIKXw_489 {
            get {
                return ResourceManager.GetString("_BLIKXw-489", resourceCulture);
            }
        }
        
        public static string _BLIKXw_49 {
            get {
                return ResourceManager.GetString("_BLIKXw-49", resourceCulture);
            }
        }
        
        public static string _BLIKXw_490 {
            get {
                return ResourceManager.GetString("_BLIKXw-490", resourceCulture);
            }
        }
        
        public static string _BLIKXw_491 {
            get {
                return ResourceManager.GetString("_BLIKXw-491", resourceCulture);
            }
        }
        
        public static string _BLIKXw_492 {
            get {
                return ResourceManager.GetString("_BLIKXw-492", resourceCulture);
            }
        }
        
        public static string _BLIKXw_493 {
            get {
                return ResourceManager.GetString("_BLIKXw-493", resourceCulture);
            }
        }
        
        public static string _BLIKXw_494 {
            get {
                return ResourceManager.GetString("_BLIKXw-494", resourceCulture);
            }
        }
        
        public static string _BLIKXw_495 {
            get {
                return ResourceManager.GetString("_BLIKXw-495", resourceCulture);
            }
        }
        
        public static string _BLIKXw_496 {
            get {
                return ResourceManager.GetString("_BLIKXw-496", resourceCulture);
            }
        }
        
        public static string _BLIKXw_497 {
            get {
                return ResourceManager.GetString("_BLIKXw-497", resourceCulture);
            }
        }
        
        public static string _BLIKXw_498 {
            get {
                return ResourceManager.GetString("_BLIKXw-498", resourceCulture);
            }
        }
        
        public static string _BLIKXw_499 {
            get {
                return ResourceManager.GetString("_BLIKXw-499", resourceCulture);
            }
        }
        
        public static string _BLIKXw_5 {
            get {
                return ResourceManager.GetString("_BLIKXw-5", resourceCulture);
            }
        }
        
        public static string _BLIKXw_50 {
            get {
                return ResourceManager.GetString("_BLIKXw-50", resourceCulture);
            }
        }
        
        public static string _BLIKXw_500 {
            get {
                return ResourceManager.GetString("_BLIKXw-500", resourceCulture);
            }
        }
        
        public static string _BLIKXw_501 {
            get {
                return ResourceManager.GetString("_BLIKXw-501", resourceCulture);
            }
        }
        
        public static string _BLIKXw_502 {
            get {
                return ResourceManager.GetString("_BLIKXw-502", resourceCulture);
            }
        }
        
        public static string _BLIKXw_503 {
            get {
                return ResourceManager.GetString("_BLIKXw-503", resourceCulture);
            }
        }
        
        public static string _BLIKXw_504 {
            get {
                return ResourceManager.GetString("_BLIKXw-504", resourceCulture);
            }
        }
        
        public static string _BLIKXw_505 {
            get {
                return ResourceManager.GetString("_BLIKXw-505", resourceCulture);
            }
        }
        
        public static string _BLIKXw_506 {
            get {
                return ResourceManager.GetString("_BLIKXw-506", resourceCulture);
            }
        }
        
        public static string _BLIKXw_507 {
            get {
                return ResourceManager.GetString("_BLIKXw-507", resourceCulture);
            }
        }
        
        public static string _BLIKXw_508 {
            get {
                return ResourceManager.GetString("_BLIKXw-508", resourceCulture);
            }
        }
        
        public static string _BLIKXw_509 {
            get {
                return ResourceManager.GetString("_BLIKXw-509", resourceCulture);
            }
        }
        
        public static string _BLIKXw_51 {
            get {
                return ResourceManager.GetString("_BLIKXw-51", resourceCulture);
            }
        }
        
        public static string _BLIKXw_510 {
            get {
                return ResourceManager.GetString("_BLIKXw-510", resourceCulture);
            }
        }
    }
}
