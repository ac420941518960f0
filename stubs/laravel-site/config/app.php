<?php
// Config of the stand-in Laravel site: the providers that the artisan console needs.

return [
    'name' => 'Laravel',
    'env' => env('APP_ENV', 'production'),
    'debug' => false,
    'providers' => [
        Illuminate\Cache\CacheServiceProvider::class,
        Illuminate\Queue\QueueServiceProvider::class,
        Illuminate\Database\DatabaseServiceProvider::class,
        Illuminate\Filesystem\FilesystemServiceProvider::class,
        Illuminate\Foundation\Providers\ConsoleSupportServiceProvider::class,
    ],
];
